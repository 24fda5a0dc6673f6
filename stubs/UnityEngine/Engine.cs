// Stand-in for the Unity engine's frame loop (not Unity API): the host and the tests drive scenes and frames through it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	// Live scene objects in creation order (no prefabs); destroyed entries are dropped at the end of each frame.
	internal static readonly List<GameObject> sceneObjects = new();
	internal static readonly List<Component> components = new();
	internal static readonly HashSet<GameObject> kept = new();  // DontDestroyOnLoad roots
	internal static readonly List<(Object obj, float due)> pendingDestroys = new();
	internal static readonly List<Coroutine> coroutines = new();
	internal static readonly List<WWW> requests = new();
	internal static bool inFrame;
	internal const float TimeEpsilon = 1e-4f;  // Time.time is a float sum of 1/60 steps
	static readonly Dictionary<string, (Action build, float streamSeconds)> scenes = new();
	static string pendingLoad;

	// Exceptions thrown by Unity messages and coroutines: logged and recorded, and the frame goes on.
	public static readonly List<Exception> Exceptions = new();

	public static void Reset() {
		// Objects of the previous run read as destroyed, like after a scene unload.
		foreach (var go in sceneObjects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
		sceneObjects.Clear(); components.Clear(); kept.Clear(); pendingDestroys.Clear();
		coroutines.Clear(); requests.Clear(); scenes.Clear(); Exceptions.Clear();
		pendingLoad = null;
		inFrame = false;
		WWW.bytesPerFrame = 0;
		Time.Init(); Input.Clear(); Screen.Init(); QualitySettings.Init(); Application.Init();
		Random.Reseed(); PlayerPrefs.Forget(); Debug.Clear();
	}

	public static void RegisterScene(string name, Action build) => RegisterScene(name, build, 0f);
	// With streamSeconds > 0 the scene streams in: progress = realtimeSinceStartup / streamSeconds.
	public static void RegisterScene(string name, Action build, float streamSeconds) => scenes[name] = (build, streamSeconds);
	public static bool IsSceneRegistered(string name) => scenes.ContainsKey(name);

	internal static float StreamProgress(string name) =>
		!scenes.TryGetValue(name, out var s) ? 0f : s.streamSeconds <= 0 ? 1f : Math.Min(1f, Time.realtimeSinceStartup / s.streamSeconds);

	internal static void RequestLoad(string name) {
		if (!IsSceneRegistered(name)) throw new ArgumentException($"Level '{name}' couldn't be loaded: no scene of that name is registered");
		pendingLoad = name;
	}

	// Destroys every live object not kept by DontDestroyOnLoad, then runs the scene's builder.
	public static void LoadScene(string name) {
		if (!scenes.TryGetValue(name, out var scene)) throw new ArgumentException($"Scene '{name}' is not registered");
		foreach (var go in sceneObjects.ToArray())
			if (!go.destroyed && go.transform.parent is null && !kept.Contains(go)) Object.DestroyImmediate(go);
		Compact();
		Application.loadedLevelName = name;
		scene.build();
	}

	// The object and its children leave the scene: nothing finds them, they get no messages, they survive loads.
	public static GameObject MakePrefab(GameObject go) {
		MarkPrefab(go);
		Compact();
		return go;
	}
	static void MarkPrefab(GameObject go) {
		go.isPrefab = true;
		kept.Remove(go);
		foreach (var child in go.transform.children) MarkPrefab(child.gameObject);
	}

	static void Compact() {
		sceneObjects.RemoveAll(g => g.destroyed || g.isPrefab);
		components.RemoveAll(c => c.destroyed || c.gameObject.destroyed || c.gameObject.isPrefab);
	}

	public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

	public static void Frame() {
		inFrame = true;
		try {
			Time.Advance();
			// Start once, before the first Update; components created during Start start this frame too.
			bool started;
			do {
				started = false;
				foreach (var c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.started && Runnable(mb)) { mb.started = true; started = true; Call(mb, "Start"); }
			} while (started);
			Broadcast("Update");
			Coroutine.StepAll();
			Broadcast("LateUpdate");
			foreach (var c in components.ToArray()) if (c is AudioSource a && !a.destroyed) a.Advance(Time.deltaTime);
			foreach (var w in requests.ToArray()) w.Advance();
			requests.RemoveAll(w => w.isDone);
			float now = Time.time + TimeEpsilon;
			var due = pendingDestroys.FindAll(p => p.due <= now);
			pendingDestroys.RemoveAll(p => p.due <= now);
			foreach (var p in due) Object.DestroyImmediate(p.obj);
			if (pendingLoad != null) { var name = pendingLoad; pendingLoad = null; LoadScene(name); }
			Compact();
		} finally {
			inFrame = false;
			Input.EndFrame();
		}
	}

	static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.IsFindable;

	// On a snapshot of the started components; ones destroyed or deactivated meanwhile are skipped.
	static void Broadcast(string message) {
		var targets = new List<MonoBehaviour>();
		foreach (var c in components) if (c is MonoBehaviour mb && mb.started && Runnable(mb)) targets.Add(mb);
		foreach (var mb in targets) if (Runnable(mb)) Call(mb, message);
	}

	static void Call(MonoBehaviour mb, string message) {
		var m = FindMethod(mb.GetType(), message);
		if (m == null) return;
		try { Invoke(m, mb); } catch (Exception e) { Report(e); }
	}

	internal static void Report(Exception e) {
		Exceptions.Add(e);
		Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	// Exceptions thrown by the target come out as themselves, not wrapped in TargetInvocationException.
	internal static object Invoke(MethodInfo m, object target, object[] args = null) =>
		m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

	// The parameterless method of that name, any access, most-derived declaration first (a virtual
	// override is still reached through the base declaration). Only script classes: stops at MonoBehaviour.
	static readonly Dictionary<(Type, string), MethodInfo> methods = new();
	internal static MethodInfo FindMethod(Type type, string name) {
		if (methods.TryGetValue((type, name), out var m)) return m;
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			m = t.GetMethod(name, any, null, Type.EmptyTypes, null);
		return methods[(type, name)] = m;
	}
}
