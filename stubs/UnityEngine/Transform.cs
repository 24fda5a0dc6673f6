// Stand-in for UnityEngine.Transform (state only): parent/children and local values composed with the parent's.
// Kept simple on purpose: rotation is stored and composed with the parent's, but it does not rotate child positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable {
	Transform parentTransform;
	internal readonly List<Transform> children = new();

	internal Transform() { }

	public Vector3 localPosition { get; set; }
	public Vector3 localScale { get; set; } = Vector3.one;
	public Quaternion localRotation { get; set; } = Quaternion.identity;

	// Setting the parent keeps the local values as they are.
	public Transform parent {
		get => parentTransform;
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}
	public Transform root => parentTransform is null ? this : parentTransform.root;
	public int childCount => children.Count;
	public int GetChildCount() => children.Count;
	public Transform GetChild(int index) => children[index];
	public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

	// A direct child by name; "a/b" walks down.
	public Transform Find(string name) {
		var t = this;
		foreach (var part in name.Split('/')) {
			t = t.children.Find(c => c.name == part);
			if (t is null) return null;
		}
		return t;
	}
	public Transform FindChild(string name) => Find(name);

	public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
	public Vector3 position {
		get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
		set {
			if (parentTransform is null) { localPosition = value; return; }
			Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
			localPosition = new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
		}
	}
	public Quaternion rotation {
		get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = parentTransform is null ? value : Inverse(parentTransform.rotation) * value;
	}
	static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

	// Unity's default Space.Self: the move follows the object's own rotation.
	public void Translate(Vector3 translation) => position += rotation * translation;
	public void Rotate(Vector3 eulerAngles) => localRotation *= Quaternion.Euler(eulerAngles);
	public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

	internal override void CopyFrom(Component source) {
		var t = (Transform)source;
		localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
	}
}
