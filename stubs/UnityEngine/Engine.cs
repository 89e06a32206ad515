// Stand-in for Unity's player loop, Time and Debug: plain replacement so the game's scripts run without
// Unity. The static class Engine is this stand-in's own API (Unity has no such class): the host and the
// tests drive frames through it, register assets and read the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();   // live scene objects
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
		static bool inStep, quitSent;

		class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; public bool cancelled; }
		class DestroyEntry { public Object obj; public double due; }

		/// <summary>Everything Debug.Log/LogWarning/LogError/print wrote ("Warning: "/"Error: " prefixed).</summary>
		public static List<string> Logs { get; } = new List<string>();
		public static event Action<string> OnLog;
		/// <summary>Echo log lines to the console.</summary>
		public static bool Echo { get; set; }
		/// <summary>Set by Application.Quit; Run/RunUntil stop when set.</summary>
		public static bool QuitRequested { get; set; }
		/// <summary>Called by Application.LoadLevel(name) after the old scene is destroyed.</summary>
		public static Action<string> SceneBuilder { get; set; }

		/// <summary>Destroys every object at once (no callbacks) and clears assets, PlayerPrefs (read again from the data folder on next use), Input/Screen, the GUI and cast answers, logs, scene builder, level name and time.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Kill(go);
			objects.Clear();
			ResetAssets();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			PlayerPrefs.ResetState();
			Input.ResetState();
			Physics.CastHit = null;
			GUI.Pressed = null;
			GUI.Typed = null;
			Screen.ResetState();
			lock (Logs) Logs.Clear();
			SceneBuilder = null;
			Application.ResetState();
			Time.ResetState();
			QuitRequested = false;
			quitSent = false;
		}

		/// <summary>One frame: time advances, then Start, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, OnGUI, end-of-frame coroutines, destroy queue.</summary>
		public static void Step(float dt = 0.02f)
		{
			inStep = true;
			try
			{
				Time.Advance(dt);
				Pass(null, true);
				// FixedUpdate runs exactly once per Step whenever timeScale is above zero, and
				// Time.deltaTime inside it is the frame's scaled dt. Unity instead runs
				// FixedUpdate zero or more times per frame in fixedDeltaTime steps and reports
				// fixedDeltaTime there. For example, Step(0.05f) gives one FixedUpdate here, where
				// Unity at the default 0.02 would give two or three.
				if (Time.timeScale > 0f) Pass("FixedUpdate", false);
				Pass("Update", true);
				ResumeCoroutines(false);
				RunInvokes();
				Pass("LateUpdate", false);
				// OnGUI is called once per frame here, with no event. Unity calls it several times
				// per frame, once for each GUI event such as layout, repaint and input.
				Pass("OnGUI", false);
				ResumeCoroutines(true);
				RunDestroyQueue();
				Input.EndFrame();
			}
			finally { inStep = false; }
			if (QuitRequested) SendQuit();
		}

		/// <summary>Steps frames of dt for the given game-loop seconds (stops early when quit is requested).</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (double t = 0; t < seconds - 1e-6 && !QuitRequested; t += dt) Step(dt);
		}

		/// <summary>Steps (sleeping ~1 ms real time per frame) until done() or maxSeconds of frames or quit; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 0.02f)
		{
			for (double t = 0; t < maxSeconds - 1e-6; t += dt)
			{
				if (done()) return true;
				if (QuitRequested) break;
				Step(dt);
				Thread.Sleep(1);
			}
			return done();
		}

		// ---- lifecycle ----

		static void Pass(string method, bool startFirst)
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects)
				if (go.activeCache)
					foreach (var c in go.components)
						if (c is MonoBehaviour m) list.Add(m);
			foreach (var m in list)
			{
				if (!Runs(m)) continue;
				if (!m.started)
				{
					if (!startFirst) continue;
					m.started = true;
					Call(m, "Start");
					if (!Runs(m)) continue;
				}
				if (method != null) Call(m, method);
			}
		}
		static bool Runs(MonoBehaviour m)
		{
			return !m.destroyed && m.awoken && m.enabled && m.m_GameObject.activeCache && !m.m_GameObject.destroyed;
		}

		// Awake (first time) then OnEnable, for a component whose object is active.
		internal static void Activate(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.m_GameObject.activeCache) Call(c, "OnEnable");
		}

		// Delivers Awake/OnEnable/OnDisable after the active state of go (and its subtree) may have changed.
		internal static void RefreshActive(GameObject go)
		{
			if (go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.activeCache)
			{
				go.activeCache = now;
				foreach (var c in go.components.ToArray())
				{
					if (now) { if (go.activeCache) Activate(c); }
					else if (c is Behaviour b && c.awoken && b.enabled && !c.destroyed) Call(c, "OnDisable");
				}
				if (!now) foreach (var co in coroutines) if (co.owner.m_GameObject == go) co.done = true;
			}
			foreach (var t in go.m_Transform.m_Children.ToArray()) RefreshActive(t.m_GameObject);
		}

		// ---- reflection calls ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		// Instance methods of that name, any access level, declared or inherited (most derived first).
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			if (methodCache.TryGetValue(key, out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() && x.GetParameters().Length == m.GetParameters().Length))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		// The method to call with (value) or without an argument; null if none fits.
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo none = null;
			foreach (var m in Methods(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			return none;
		}

		internal static void Call(Component c, string method)
		{
			var m = FindMethod(c.GetType(), method, null, false);
			if (m != null) InvokeMethod(c, m, null, true);
		}

		// Calls m on target; an IEnumerator result is started as a coroutine when startCoroutine. Exceptions are logged, like the engine does.
		internal static object InvokeMethod(Component target, MethodInfo m, object[] args, bool startCoroutine)
		{
			object r;
			try { r = m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
			if (startCoroutine && r is IEnumerator e2 && target is MonoBehaviour mb) StartCoroutine(mb, e2, m.Name);
			return r;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Deliver(go, name, value, hasValue) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void BroadcastMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!BroadcastTo(go, name, value, hasValue) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}
		static bool BroadcastTo(GameObject go, string name, object value, bool hasValue)
		{
			bool any = Deliver(go, name, value, hasValue);
			foreach (var t in go.m_Transform.m_Children.ToArray()) any |= BroadcastTo(t.m_GameObject, name, value, hasValue);
			return any;
		}

		static bool Deliver(GameObject go, string name, object value, bool hasValue)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				var m = FindMethod(c.GetType(), name, value, hasValue);
				if (m == null)
				{
					if (Methods(c.GetType(), name).Length > 0)
						Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": the argument does not fit.");
					continue;
				}
				any = true;
				InvokeMethod(c, m, m.GetParameters().Length == 1 ? new[] { value } : null, true);
			}
			return any;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception e) { LogException(e); Finish(c); return; }
			object y = c.routine.Current;
			c.waitFrame = Time.frameCount;
			if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested, null);
			else if (y is WaitForSeconds w) c.waitUntil = Time.s_Time + w.seconds;
			c.wait = y;
		}

		// A coroutine waiting for this one goes on in the same frame.
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (var w in coroutines.ToArray())
				if (w.wait == c && !w.done && !w.owner.destroyed && w.owner.m_GameObject.activeCache && Time.frameCount > w.waitFrame) Advance(w);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= c.waitFrame) return false;
			if (c.wait is WaitForSeconds) return Time.s_Time + 1e-5 >= c.waitUntil;
			if (c.wait is WWW www) return www.isDone;
			if (c.wait is Coroutine inner) return inner.done;
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.m_GameObject.activeCache) { c.done = true; continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (var c in coroutines) if (c.owner == owner && which(c)) c.done = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.s_Time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (var e in invokes) if (e.owner == owner && (method == null || e.method == method)) e.cancelled = true;
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(e => !e.cancelled && e.owner == owner && (method == null || e.method == method));
		}
		static void RunInvokes()
		{
			foreach (var e in invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (e.owner.destroyed) { e.cancelled = true; continue; }
				if (Time.s_Time + 1e-5 < e.due) continue;
				if (e.rate > 0f) e.due += e.rate; else e.cancelled = true;
				var m = FindMethod(e.owner.GetType(), e.method, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else InvokeMethod(e.owner, m, null, false);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new DestroyEntry { obj = obj, due = Time.s_Time + t });
		}
		static void RunDestroyQueue()
		{
			while (true)
			{
				var due = destroyQueue.FindAll(e => e.due <= Time.s_Time + 1e-5);
				if (due.Count == 0) return;
				destroyQueue.RemoveAll(e => due.Contains(e));
				foreach (var e in due) DestroyNow(e.obj);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.dying) return;
				DestroyCallbacks(go);
				var p = go.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.m_Transform);
				Kill(go);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (o is Transform)
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				var g = c.m_GameObject;
				if (c is Behaviour b && c.awoken && b.enabled && g.activeCache) Call(c, "OnDisable");
				if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
				g.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void DestroyCallbacks(GameObject go)
		{
			go.dying = true;
			foreach (var c in go.components.ToArray())
				if (c is Behaviour b && c.awoken && b.enabled && go.activeCache && !c.destroyed) Call(c, "OnDisable");
			foreach (var c in go.components.ToArray())
				if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			foreach (var t in go.m_Transform.m_Children.ToArray()) DestroyCallbacks(t.m_GameObject);
		}

		// Marks a tree destroyed without callbacks.
		static void Kill(GameObject go)
		{
			go.destroyed = true;
			go.activeCache = false;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go.m_Transform.m_Children) Kill(t.m_GameObject);
		}

		// ---- scenes and quitting ----

		internal static void LoadLevel(string name)
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.m_Transform.m_Parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			if (SceneBuilder != null) SceneBuilder(name);
		}

		internal static void Quit()
		{
			QuitRequested = true;
			if (!inStep) SendQuit();
		}
		static void SendQuit()
		{
			if (quitSent) return;
			quitSent = true;
			foreach (var go in objects.ToArray())
				if (go.activeCache)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// ---- log ----

		internal static void AddLog(string line)
		{
			lock (Logs) Logs.Add(line);
			var h = OnLog;
			if (h != null) h(line);
			if (Echo) Console.WriteLine(line);
		}
		internal static void LogException(Exception e) { AddLog("Error: " + e); }
	}

	public sealed class Time
	{
		internal static double s_Time, s_Realtime;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Real time here advances only by the dt passed to Step, so it is unscaled game-loop time,
		/// not the wall clock Unity reports. The 1 ms sleep in RunUntil does not add to it.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Returns the total scaled time, which LoadLevel never resets, whereas Unity counts from
		/// the last level load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return (float)s_Time; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * s_TimeScale;
			s_Time += deltaTime;
			s_Realtime += dt;
			frameCount++;
		}
		internal static void ResetState()
		{
			s_Time = s_Realtime = 0;
			s_TimeScale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	public sealed class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Engine.AddLog(Text(message)); }
		/// <summary>
		/// The context object is ignored here; Unity uses it to highlight that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.AddLog("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.AddLog("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.LogException(exception); }
		/// <summary>
		/// DrawLine and DrawRay do nothing here; Unity draws them in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		/// <summary>
		/// Does nothing here, where Unity pauses the editor.
		/// </summary>
		public static void Break() { }
		/// <summary>
		/// Always true here, while Unity returns false in non-development player builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
	}
}
