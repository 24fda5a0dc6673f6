// Stand-in for UnityEngine.GameObject (state only): a named node that owns a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object {
	internal readonly List<Component> components = new();
	internal bool isPrefab;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name, params Type[] componentTypes) {
		this.name = name;
		Engine.sceneObjects.Add(this);
		transform = (Transform)Attach(new Transform());
		foreach (var t in componentTypes) AddComponent(t);
	}

	public Transform transform { get; }
	// Unity 3 semantics: the object's own flag only; children keep theirs.
	public bool active { get; set; } = true;
	public int layer { get; set; }
	public string tag { get; set; } = "Untagged";
	public Renderer renderer => GetComponent<Renderer>();
	public Camera camera => GetComponent<Camera>();

	internal bool IsFindable => !destroyed && active && !isPrefab;

	internal Component Attach(Component c) {
		c.owner = this;
		components.Add(c);
		if (!isPrefab) Engine.components.Add(c);
		return c;
	}

	internal void MarkDestroyed() {
		destroyed = true;
		Engine.kept.Remove(this);
		foreach (var c in components) c.destroyed = true;
		foreach (var child in transform.children) child.gameObject.MarkDestroyed();
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));

	// T is unconstrained: the game asks for its own types, third-party types and interfaces.
	public T GetComponent<T>() {
		foreach (var c in components) if (c is T t) return t;
		return default;
	}
	public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
	public T[] GetComponents<T>() {
		var found = new List<T>();
		foreach (var c in components) if (c is T t) found.Add(t);
		return found.ToArray();
	}
	public T GetComponentInChildren<T>() {
		var found = new List<T>();
		Collect(found, true);
		return found.Count > 0 ? found[0] : default;
	}
	public T[] GetComponentsInChildren<T>() {
		var found = new List<T>();
		Collect(found, false);
		return found.ToArray();
	}
	// Self first, then children depth first. Inactive objects are skipped, but their children are still
	// visited, since in Unity 3 a child of an inactive parent keeps its own active flag.
	void Collect<T>(List<T> found, bool firstOnly) {
		if (active) foreach (var c in components) if (c is T t) { found.Add(t); if (firstOnly) return; }
		foreach (var child in transform.children) {
			child.gameObject.Collect(found, firstOnly);
			if (firstOnly && found.Count > 0) return;
		}
	}

	public void SendMessage(string methodName) => SendMessage(methodName, SendMessageOptions.RequireReceiver);
	// Like Unity, only scripts (MonoBehaviours) receive messages; exceptions reach the sender.
	public void SendMessage(string methodName, SendMessageOptions options) {
		bool received = false;
		foreach (var c in components.ToArray()) {
			if (c is not MonoBehaviour mb || mb.destroyed) continue;
			var m = Engine.FindMethod(mb.GetType(), methodName);
			if (m == null) continue;
			received = true;
			Engine.Invoke(m, mb);
		}
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError($"SendMessage {methodName} has no receiver! ({name})");
	}

	public static GameObject Find(string name) => Engine.sceneObjects.Find(g => g.IsFindable && g.name == name);
}
