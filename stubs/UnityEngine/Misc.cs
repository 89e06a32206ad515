// Stand-in for Unity's immediate-mode GUI, Gizmos, Social and the Android bridge: plain replacement so
// the game's scripts run without Unity. GUI/GUILayout/Gizmos draw nothing; the frame loop calls OnGUI, and a
// button is pressed, or a text field typed in, when whoever plays the engine says so (GUI.Pressed, GUI.Typed);
// Social has no platform (not authenticated, reports fail); AndroidJavaClass/Object do nothing.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) fontSize = other.fontSize; }
	}
	public class GUIContent
	{
		public string text;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}
	public sealed class GUILayoutOption { }

	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		/// <summary>Stand-in addition: whether the button with this text is pressed, as whoever plays the engine says; null presses none.</summary>
		public static Func<string, bool> Pressed;
		/// <summary>Stand-in addition: what the text field at this position holds, given what it held, as whoever plays the engine
		/// says (GUILayout's fields have an empty position); null leaves it as it is.</summary>
		public static Func<Rect, string, string> Typed;
		internal static bool Press(string text) { return Pressed != null && Pressed(text); }
		internal static string TypeIn(Rect position, string text) { return Typed != null ? Typed(position, text) : text; }
		public static bool Button(Rect position, string text) { return Press(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Press(text); }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static string TextArea(Rect position, string text) { return TypeIn(position, text); }
		public static string TextField(Rect position, string text) { return TypeIn(position, text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TypeIn(new Rect(), text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.TypeIn(new Rect(), text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public static class Social
	{
		static readonly LocalUser s_User = new LocalUser();
		public static ILocalUser localUser { get { return s_User; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }

		sealed class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
			public bool authenticated { get { return false; } }
			public bool underage { get { return false; } }
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}
}
