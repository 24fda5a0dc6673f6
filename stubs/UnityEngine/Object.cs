// Stand-in for UnityEngine.Object (state only, no rendering/audio device): identity, Unity-style null, Destroy/Find/Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	static int nextId;
	readonly int id = ++nextId;
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get => objectName; set => objectName = value; }
	public int GetInstanceID() => id;
	/// <summary>
	/// Gives the bare name, where Unity's ToString adds the type in brackets after it.
	/// </summary>
	public override string ToString() => name;
	public override bool Equals(object other) => ReferenceEquals(this, other);
	public override int GetHashCode() => id;

	// A destroyed object still exists in C# but must look like null to the game, as in Unity.
	internal static bool Alive(Object o) => o is not null && !o.destroyed;
	public static implicit operator bool(Object o) => Alive(o);
	public static bool operator ==(Object a, Object b) =>
		a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);

	public static void Destroy(Object obj) => Destroy(obj, 0f);
	public static void Destroy(Object obj, float t) {
		if (obj is not null) Engine.pendingDestroys.Add((obj, Time.time + t));
	}

	public static void DestroyImmediate(Object obj) {
		if (!Alive(obj)) return;
		switch (obj) {
			case GameObject go: go.transform.parent = null; go.MarkDestroyed(); break;
			case Transform: Debug.LogError("Can't destroy a Transform; destroy its GameObject instead"); break;
			case Component c: c.destroyed = true; c.gameObject?.components.Remove(c); break;
			default: obj.destroyed = true; break;
		}
	}

	public static void DontDestroyOnLoad(Object obj) {
		var go = obj as GameObject ?? (obj as Component)?.gameObject;
		if (Alive(go)) Engine.kept.Add(go.transform.root.gameObject);
	}

	// Live scene objects in creation order; only GameObjects whose own active flag is set.
	static IEnumerable<Object> Live(Type type) {
		if (type == typeof(GameObject)) return Engine.sceneObjects.Where(g => g.IsFindable);
		return Engine.components.Where(c => !c.destroyed && c.gameObject.IsFindable && type.IsInstanceOfType(c));
	}
	public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
	public static Object[] FindObjectsOfType(Type type) => Live(type).ToArray();

	public static Object Instantiate(Object original) => Clone(original, false, default, default);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

	static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
		if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		var source = original as GameObject ?? (original as Component)?.gameObject
			?? throw new NotSupportedException("The stand-in only instantiates GameObjects and Components");
		var map = new Dictionary<Object, Object>();
		var sourceComponents = new List<Component>();
		var root = CloneTree(source, null, map, sourceComponents);
		root.name = source.name + "(Clone)";
		if (place) { root.transform.position = position; root.transform.rotation = rotation; }
		// Fields are copied once the whole tree exists, so references into it can be remapped.
		foreach (var s in sourceComponents) {
			var copy = (Component)map[s];
			copy.CopyFrom(s);
			foreach (var f in SerializedFields(s.GetType())) f.SetValue(copy, Remap(f.GetValue(s), map));
		}
		return original is Component ? map[original] : root;
	}

	static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sourceComponents) {
		var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
		map[source] = go;
		map[source.transform] = go.transform;
		go.transform.CopyFrom(source.transform);
		go.transform.parent = parent;
		foreach (var c in source.components) {
			if (c is Transform) continue;
			// A new instance, so the component's field initializers run as they do in Unity.
			map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			sourceComponents.Add(c);
		}
		foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map, sourceComponents);
		return go;
	}

	// What Unity serializes: public instance fields of every level, minus [NonSerialized] and readonly ones.
	static readonly Dictionary<Type, FieldInfo[]> fieldCache = new();
	static FieldInfo[] SerializedFields(Type type) {
		// Private fields marked [SerializeField] are not picked up here, so clones keep their
		// initializer values, though Unity copies such fields on Instantiate.
		if (!fieldCache.TryGetValue(type, out var fields))
			fieldCache[type] = fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)).ToArray();
		return fields;
	}

	static object Remap(object value, Dictionary<Object, Object> map) {
		switch (value) {
			case Object o: return map.TryGetValue(o, out var m) ? m : o;
			case Array a when a.Rank == 1:
				var array = (Array)a.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			default: return value;
		}
	}
}
