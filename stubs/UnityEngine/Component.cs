// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and the script attributes (state only).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object {
	internal GameObject owner;

	public GameObject gameObject => owner;
	public Transform transform => owner?.transform;
	public Renderer renderer => owner?.renderer;
	public Camera camera => owner?.camera;
	public override string name {
		get => owner is null ? base.name : owner.name;
		set { if (owner is null) base.name = value; else owner.name = value; }
	}
	public string tag { get => owner.tag; set => owner.tag = value; }

	public T GetComponent<T>() => owner.GetComponent<T>();
	public Component GetComponent(Type type) => owner.GetComponent(type);
	public T[] GetComponents<T>() => owner.GetComponents<T>();
	public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
	public void SendMessage(string methodName) => owner.SendMessage(methodName);
	public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);

	// Instantiate copies public fields by reflection; stand-in components copy their own (non-field) state here.
	internal virtual void CopyFrom(Component source) { }
}

public class Behaviour : Component {
	/// <summary>
	/// Setting enabled here only stores the flag and sends no OnEnable or OnDisable, which Unity
	/// would call on the script when the value changes.
	/// </summary>
	public bool enabled { get; set; } = true;
	internal override void CopyFrom(Component source) => enabled = ((Behaviour)source).enabled;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
	public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
	public Coroutine StartCoroutine(string methodName, object value) {
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
			var m = t.GetMethods(any).FirstOrDefault(x => x.Name == methodName
				&& typeof(IEnumerator).IsAssignableFrom(x.ReturnType) && x.GetParameters().Length <= 1);
			if (m == null) continue;
			var args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Coroutine.Start(this, (IEnumerator)Engine.Invoke(m, this, args), methodName);
		}
		Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
		return null;
	}
	public void StopCoroutine(string methodName) {
		foreach (var c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
	}
	public static void print(object message) => Debug.Log(message);
}

// Required components are not added automatically: the host builds every object with what it needs.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	public RequireComponent(Type requiredComponent) { }
}
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
