// Stand-in for UnityEngine.Input and KeyCode: no device; the host sets the input before each frame and the game reads it.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Input {
	const int Buttons = 7;
	static readonly HashSet<KeyCode> held = new(), down = new(), up = new(), tapped = new();
	static readonly bool[] mouseHeld = new bool[Buttons], mouseDown = new bool[Buttons], mouseUp = new bool[Buttons];
	static Vector3 mouse;
	static float wheel;

	// Game side (Unity API).
	public static bool GetKey(KeyCode key) => key >= KeyCode.Mouse0 ? GetMouseButton(key - KeyCode.Mouse0) : held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => key >= KeyCode.Mouse0 ? GetMouseButtonDown(key - KeyCode.Mouse0) : down.Contains(key);
	public static bool GetMouseButton(int button) => mouseHeld[button];
	public static bool GetMouseButtonDown(int button) => mouseDown[button];
	public static bool GetMouseButtonUp(int button) => mouseUp[button];
	public static Vector3 mousePosition => mouse;
	public static string inputString { get; private set; } = "";
	public static bool anyKeyDown => down.Count > 0 || Array.IndexOf(mouseDown, true) >= 0;
	/// <summary>
	/// Every axis but the scroll wheel reads 0 in this stub, even a name that is not set up, where
	/// Unity throws an ArgumentException.
	/// </summary>
	public static float GetAxis(string axisName) => axisName switch {
		"Mouse ScrollWheel" => wheel,
		_ => 0f,
	};

	// Host side (stand-in only): what is set between frames shows in the next frame.
	public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
	public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) up.Add(key); }
	public static void TapKey(KeyCode key) { PressKey(key); tapped.Add(key); }
	public static void TypeText(string text) => inputString += text;
	public static void SetMousePosition(Vector3 position) => mouse = position;
	public static void SetMousePosition(float x, float y) => mouse = new Vector3(x, y, 0);
	public static void PressMouse(int button) { mouseHeld[button] = mouseDown[button] = true; }
	public static void ReleaseMouse(int button) { if (mouseHeld[button]) { mouseHeld[button] = false; mouseUp[button] = true; } }
	public static void Scroll(float delta) => wheel += delta;

	public static void Clear() {
		held.Clear(); tapped.Clear();
		Array.Clear(mouseHeld);
		mouse = Vector3.zero;
		EndFrame();
	}

	// After each frame: per-frame flags go; held keys stay; a tapped key is released (its up flag shows next frame).
	internal static void EndFrame() {
		down.Clear(); up.Clear();
		Array.Clear(mouseDown); Array.Clear(mouseUp);
		inputString = "";
		wheel = 0;
		foreach (var key in tapped) if (held.Remove(key)) up.Add(key);
		tapped.Clear();
	}
}

// Unity's key names and numbers.
public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
	Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
	Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
	LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	Delete = 127,
	Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
	KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
	UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
	F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
	RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
	Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
}
