// Stand-in for Unity's Application, Resources, PlayerPrefs, WWW, AssetBundle and TextAsset: plain
// replacement so the game's scripts run without Unity. Folders and platform are settable by the host and
// tests; Resources reads the asset table that Engine.RegisterAsset fills; PlayerPrefs are kept in a file of
// the data folder; WWW really reads files and fetches http(s) URLs on a background task.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15
	}

	public sealed class Application
	{
		static string s_Persistent, s_Streaming;

		/// <summary>Writable folder; defaults to a fresh temp folder of this process (created).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_Persistent == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
				return s_Persistent;
			}
			set { s_Persistent = value; if (value != null) Directory.CreateDirectory(value); }
		}
		/// <summary>Read-only data folder; defaults to StreamingAssets beside the running program.</summary>
		public static string streamingAssetsPath
		{
			get { return s_Streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
			// Settable here, unlike Unity's read-only property; null goes back to the default.
			set { s_Streaming = value; }
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>Settable; defaults to WindowsPlayer.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		/// <summary>
		/// Fixed true, unlike Unity, where it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Fixed false, unlike Unity, which gives true while a level loads.
		/// </summary>
		public static bool isLoadingLevel { get { return false; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.Quit(); }

		internal static void ResetState()
		{
			loadedLevelName = "";
			platform = RuntimePlatform.WindowsPlayer;
			targetFrameRate = -1;
			runInBackground = false;
		}
	}

	public sealed class Resources
	{
		public static Object Load(string path) { return Engine.LoadAsset(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadAsset(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return (T)Engine.LoadAsset(path, typeof(T)); }
		/// <summary>
		/// Does nothing here, unlike Unity, which frees the assets nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in the file PlayerPrefs.xml of persistentDataPath: read on first use, written by Save and at quit.</summary>
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_File;	// the file the values were read from; null until first use

		public static void SetInt(string key, int value) { lock (s_Values) Values()[key] = value; }
		public static void SetFloat(string key, float value) { lock (s_Values) Values()[key] = value; }
		public static void SetString(string key, string value) { lock (s_Values) Values()[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		static T Get<T>(string key, T defaultValue)
		{
			lock (s_Values) return Values().TryGetValue(key, out var v) && v is T t ? t : defaultValue;
		}
		public static bool HasKey(string key) { lock (s_Values) return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_Values) Values().Remove(key); }
		public static void DeleteAll() { lock (s_Values) Values().Clear(); }
		public static void Save()
		{
			lock (s_Values)
				new XElement("prefs", Values().Select(p => new XElement("pref", new XAttribute("name", p.Key),
					new XAttribute("type", p.Value is int ? "int" : p.Value is float ? "float" : "string"),
					Convert.ToString(p.Value, CultureInfo.InvariantCulture)))).Save(s_File);
		}

		// Called with s_Values locked.
		static Dictionary<string, object> Values()
		{
			if (s_File != null) return s_Values;
			s_File = Path.Combine(Application.persistentDataPath, "PlayerPrefs.xml");
			if (File.Exists(s_File))
				foreach (var e in XElement.Load(s_File, LoadOptions.PreserveWhitespace).Elements("pref"))
				{
					string type = (string)e.Attribute("type"), v = e.Value;
					s_Values[(string)e.Attribute("name")] = type == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
						: type == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
			return s_Values;
		}
		/// <summary>A new start: the values are dropped unsaved and read again on next use.</summary>
		internal static void ResetState() { lock (s_Values) { s_Values.Clear(); s_File = null; } }
	}

	public class TextAsset : Object
	{
		public TextAsset() { text = ""; }
		/// <summary>Stand-in addition: a text asset for the asset table.</summary>
		public TextAsset(string text) { this.text = text ?? ""; }
		public string text { get; private set; }
		/// <summary>
		/// The text encoded as UTF-8 with no byte order mark, while Unity gives the asset file's
		/// raw bytes.
		/// </summary>
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
		public override string ToString() { return text; }
	}

	/// <summary>A bundle file here is a plain text list of object names, one a line; each is a blank GameObject asset.</summary>
	public sealed class AssetBundle : Object
	{
		readonly List<Object> m_Objects = new List<Object>();

		internal static AssetBundle FromText(string text)
		{
			var b = new AssetBundle();
			foreach (var line in (text ?? "").Split('\n'))
			{
				string n = line.Trim();
				if (n.Length > 0) b.m_Objects.Add(Engine.Placeholder(n, typeof(GameObject)));
			}
			return b;
		}
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return FromText(WWW.Decode(binary)); }
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? FromText(File.ReadAllText(path)) : null; }

		public Object mainAsset { get { return m_Objects.Count > 0 ? m_Objects[0] : null; } }
		public bool Contains(string name) { return m_Objects.Exists(o => o && o.name == name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) { return m_Objects.Find(o => o && o.name == name && type.IsInstanceOfType(o)); }
		public Object[] LoadAll() { return LoadAll(typeof(Object)); }
		public Object[] LoadAll(Type type) { return m_Objects.FindAll(o => o && type.IsInstanceOfType(o)).ToArray(); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var o in m_Objects) Object.DestroyImmediate(o);
			destroyed = true;
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();
		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes;
		AssetBundle m_Bundle;

		public WWW(string url)
		{
			this.url = url;
			Task.Run(() => Fetch(url));
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		void Fetch(string url)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (var r = s_Http.GetAsync(url).GetAwaiter().GetResult())
					{
						m_Bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				else
				{
					string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
					m_Bytes = File.ReadAllBytes(path);
				}
			}
			catch (Exception e)
			{
				m_Error = (e.InnerException ?? e).Message;
				if (m_Bytes == null) m_Bytes = new byte[0];
			}
			m_Done = true;
		}

		internal static string Decode(byte[] b)
		{
			if (b == null) return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only 0 or 1 here, while Unity also reports progress in between.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		/// <summary>null on success, else the failure (file error, "404 Not Found", ...).</summary>
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Decode(m_Bytes) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Done || m_Error != null) return null;
				return m_Bundle ?? (m_Bundle = AssetBundle.FromText(text));
			}
		}
		/// <summary>
		/// Does nothing; unlike Unity, the fetch is not aborted and keeps running.
		/// </summary>
		public void Dispose() { }
	}
}
