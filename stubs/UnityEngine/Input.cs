// Stand-in for Unity's Input and Screen: plain replacement so the game's scripts run without Unity.
// The state is set by the host or a test (SetKey/PressKey/SetMouseButton/SetAxis/PressButton and the
// settable properties); down/up edges last until the end of the next Engine.Step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>(), s_Pressed = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[7], s_MouseDown = new bool[7], s_MouseUp = new bool[7];
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly HashSet<string> s_ButtonDown = new HashSet<string>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>The current touches (settable).</summary>
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches == null ? 0 : touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button]; }
		/// <summary>
		/// An axis never set reads 0 here, where Unity throws an ArgumentException for an axis that
		/// is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out var v) ? v : 0f; }
		/// <summary>
		/// Gives the same value as GetAxis here, while Unity's raw value skips the smoothing that
		/// GetAxis applies to keyboard and joystick input.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		/// <summary>
		/// A name never pressed gives false here, unlike Unity, which throws for a button that is
		/// not defined in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return s_ButtonDown.Contains(buttonName); }

		// ---- stand-in API for the host and tests ----

		/// <summary>Holds or releases a key; a change gives GetKeyDown/GetKeyUp until the end of the next Step.</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			if (held && s_Held.Add(key)) s_Down.Add(key);
			if (!held && s_Held.Remove(key)) s_Up.Add(key);
		}
		/// <summary>Presses a key for the next Step only (down and held), released after it.</summary>
		public static void PressKey(KeyCode key)
		{
			if (s_Held.Add(key)) s_Pressed.Add(key);
			s_Down.Add(key);
		}
		public static void SetMouseButton(int button, bool held)
		{
			if (held && !s_Mouse[button]) s_MouseDown[button] = true;
			if (!held && s_Mouse[button]) s_MouseUp[button] = true;
			s_Mouse[button] = held;
		}
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
		/// <summary>GetButtonDown(name) is true until the end of the next Step.</summary>
		public static void PressButton(string buttonName) { s_ButtonDown.Add(buttonName); }

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (var k in s_Pressed) { s_Held.Remove(k); s_Up.Add(k); }
			s_Pressed.Clear();
			Array.Clear(s_MouseDown, 0, s_MouseDown.Length);
			Array.Clear(s_MouseUp, 0, s_MouseUp.Length);
			s_ButtonDown.Clear();
		}
		internal static void ResetState()
		{
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Pressed.Clear();
			Array.Clear(s_Mouse, 0, s_Mouse.Length);
			EndFrame();
			s_Up.Clear();
			s_Axes.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	/// <summary>Settable here so the host and tests can build touches.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public sealed class Screen
	{
		/// <summary>Settable; default 960x640.</summary>
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static float dpi { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// Width, height and fullScreen change at once here, whereas Unity's width and height are
		/// read-only and SetResolution takes effect at the end of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
		internal static void ResetState() { width = 960; height = 640; dpi = 0f; fullScreen = false; orientation = ScreenOrientation.LandscapeLeft; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}
}
