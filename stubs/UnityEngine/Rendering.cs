// Stand-in for Unity's rendering types (state only, nothing is drawn): renderers, meshes, materials, textures, text, cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public class Renderer : Component {
	Material mat;
	bool ownsInstance;

	public bool enabled { get; set; } = true;
	public bool castShadows { get; set; } = true;
	public bool receiveShadows { get; set; } = true;

	// As in Unity, reading `material` gives this renderer its own copy of the shared material (once).
	public Material material {
		get {
			if (!ownsInstance && mat is not null) { mat = new Material(mat) { name = mat.name + " (Instance)" }; ownsInstance = true; }
			return mat;
		}
		set { mat = value; ownsInstance = true; }
	}
	public Material sharedMaterial { get => mat; set { mat = value; ownsInstance = false; } }

	// World-space size from the text or the mesh, scaled by lossyScale and centred at the position.
	public Bounds bounds {
		get {
			Vector3 scale = transform.lossyScale, pos = transform.position, size = Vector3.zero;
			var text = GetComponent<TextMesh>();
			var filter = GetComponent<MeshFilter>();
			if (text != null) {
				var lines = string.IsNullOrEmpty(text.text) ? Array.Empty<string>() : text.text.Split('\n');
				int longest = 0;
				foreach (var l in lines) longest = Math.Max(longest, l.Length);
				size = new Vector3(longest * text.characterSize * 0.5f, lines.Length * text.characterSize, 0);
			} else if (filter != null && filter.sharedMesh != null) {
				var b = filter.sharedMesh.bounds;
				pos += Vector3.Scale(b.center, scale);
				size = b.size;
			}
			size = Vector3.Scale(size, scale);
			return new Bounds(pos, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
		}
	}

	internal override void CopyFrom(Component source) {
		var r = (Renderer)source;
		enabled = r.enabled; castShadows = r.castShadows; receiveShadows = r.receiveShadows;
		mat = r.mat;  // the clone shares it until it asks for its own instance
	}
}

public class MeshRenderer : Renderer { }

public class MeshFilter : Component {
	// Unity's `mesh` getter would instance the shared mesh; sharing it is enough for a blank placeholder.
	public Mesh sharedMesh { get; set; }
	public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	internal override void CopyFrom(Component source) => sharedMesh = ((MeshFilter)source).sharedMesh;
}

// A blank placeholder: only a name and a size.
public sealed class Mesh : Object {
	public Mesh() { }
	public Mesh(string name, float width, float height) { this.name = name; bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
	public Bounds bounds { get; set; }
}

public class Material : Object {
	// Properties by "name#kind", so one table holds colours, floats, offsets, scales and textures.
	readonly Dictionary<string, object> props = new();

	public Material(string name) { this.name = name; }
	public Material(Material source) {
		name = source.name;
		foreach (var kv in source.props) props[kv.Key] = kv.Value;
	}

	T Get<T>(string property, string kind, T fallback) => props.TryGetValue(property + kind, out var v) ? (T)v : fallback;
	void Set(string property, string kind, object value) => props[property + kind] = value;

	public Color GetColor(string property) => Get(property, "#c", Color.white);
	public void SetColor(string property, Color color) => Set(property, "#c", color);
	public float GetFloat(string property) => Get(property, "#f", 0f);
	public void SetFloat(string property, float value) => Set(property, "#f", value);
	public Vector2 GetTextureOffset(string property) => Get(property, "#o", Vector2.zero);
	public void SetTextureOffset(string property, Vector2 offset) => Set(property, "#o", offset);

	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Texture mainTexture { get => Get<Texture>("_MainTex", "#t", null); set => Set("_MainTex", "#t", value); }
}

public class Texture : Object {
	public int width { get; set; }
	public int height { get; set; }
}

// A blank placeholder: no pixels; every pixel reads as white.
public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class RenderTexture : Texture {
	public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
}

public class Font : Object {
	public Font() { }
	public Font(string name) { this.name = name; }
	public Material material { get; set; }
}

public class TextMesh : Component {
	public string text { get; set; } = "";
	public Font font { get; set; }
	public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
	public float characterSize { get; set; } = 1;
	public int fontSize { get; set; }
	public Color color { get; set; } = Color.white;
	public float lineSpacing { get; set; } = 1;
	public float offsetZ { get; set; }

	internal override void CopyFrom(Component source) {
		var t = (TextMesh)source;
		text = t.text; font = t.font; anchor = t.anchor; characterSize = t.characterSize;
		fontSize = t.fontSize; color = t.color; lineSpacing = t.lineSpacing; offsetZ = t.offsetZ;
	}
}

public class Camera : Behaviour {
	public bool orthographic { get; set; } = true;
	public float orthographicSize { get; set; } = 384;  // half the view height in world units
	public float aspect => (float)Screen.width / Screen.height;
	public int cullingMask { get; set; } = -1;
	public float depth { get; set; }
	public Color backgroundColor { get; set; } = Color.black;
	public RenderTexture targetTexture { get; set; }
	public int pixelWidth => Screen.width;
	public int pixelHeight => Screen.height;

	// Orthographic mapping; screen origin bottom-left, z = distance in front of the camera.
	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 c = transform.position;
		float hw = pixelWidth / 2f, hh = pixelHeight / 2f;
		return new Vector3((p.x - c.x) / (orthographicSize * aspect) * hw + hw, (p.y - c.y) / orthographicSize * hh + hh, p.z - c.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 p) {
		Vector3 c = transform.position;
		float hw = pixelWidth / 2f, hh = pixelHeight / 2f;
		return new Vector3((p.x - hw) / hw * orthographicSize * aspect + c.x, (p.y - hh) / hh * orthographicSize + c.y, c.z + p.z);
	}

	// The first enabled live camera tagged "MainCamera", else the first enabled live one.
	public static Camera main {
		get {
			Camera first = null;
			foreach (var c in Engine.components) {
				if (c is not Camera cam || cam.destroyed || !cam.enabled || !cam.gameObject.IsFindable) continue;
				if (cam.tag == "MainCamera") return cam;
				first ??= cam;
			}
			return first;
		}
	}

	internal override void CopyFrom(Component source) {
		base.CopyFrom(source);
		var c = (Camera)source;
		orthographic = c.orthographic; orthographicSize = c.orthographicSize; cullingMask = c.cullingMask;
		depth = c.depth; backgroundColor = c.backgroundColor; targetTexture = c.targetTexture;
	}
}
