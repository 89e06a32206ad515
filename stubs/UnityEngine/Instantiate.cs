// Stand-in for Unity's Instantiate (copy like the engine's serializer) and its asset table: plain
// replacement so the game's scripts run without Unity. Part of the static class Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable SYSLIB0050 // IsNotSerialized/IsSerializable: the [NonSerialized]/[Serializable] marks are what Unity reads

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly List<GameObject> assetObjects = new List<GameObject>();

		/// <summary>Puts an asset in the Resources table under path. A GameObject (and its tree) leaves the live scene
		/// (no Update, not findable) and stays intact for Instantiate. Components added to it (or to objects parented
		/// under it) afterwards get no Awake, like a real prefab; components added before already had theirs.</summary>
		public static void RegisterAsset(string path, Object asset)
		{
			assets[path] = asset;
			var go = asset as GameObject ?? (asset is Component c ? c.gameObject : null);
			if (go != null) MarkAsset(go);
		}

		internal static void MarkAsset(GameObject go)
		{
			var p = go.m_Transform.m_Parent;
			if (p != null) { p.m_Children.Remove(go.m_Transform); go.m_Transform.m_Parent = null; }
			MarkTree(go);
			objects.RemoveAll(g => g.isAsset);
		}
		// An object parented under an asset becomes part of that asset.
		internal static void AdoptIntoAsset(GameObject go)
		{
			MarkTree(go);
			objects.RemoveAll(g => g.isAsset);
		}
		static void MarkTree(GameObject go)
		{
			go.isAsset = true;
			go.activeCache = false;
			assetObjects.Add(go);
			foreach (var c in go.components)
				if (c is MonoBehaviour m) { CancelInvoke(m, null); StopCoroutines(m, x => true); }
			foreach (var t in go.m_Transform.m_Children) MarkTree(t.m_GameObject);
		}

		static void ResetAssets()
		{
			foreach (var go in assetObjects) Kill(go);
			assetObjects.Clear();
			foreach (var a in assets.Values) if (!ReferenceEquals(a, null)) a.destroyed = true;
			foreach (var a in placeholders.Values) if (!ReferenceEquals(a, null)) a.destroyed = true;
			assets.Clear();
			placeholders.Clear();
		}

		internal static Object LoadAsset(string path, Type type)
		{
			if (assets.TryGetValue(path, out var a) && a)
			{
				if (type.IsInstanceOfType(a)) return a;
				if (a is GameObject g && typeof(Component).IsAssignableFrom(type))
				{
					var c = g.GetComponent(type);
					if (c) return c;
				}
			}
			// A path with no fitting registered asset yields a blank placeholder, cached per path
			// and type, where Unity's Resources.Load returns null.
			string key = path + "|" + type.FullName;
			if (placeholders.TryGetValue(key, out var p) && p) return p;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			return placeholders[key] = Placeholder(name, type);
		}

		// A blank asset of the asked type (missing art), outside the scene. A GameObject is a blank model: it has a renderer.
		internal static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name);
				MarkAsset(go);
				if (type == typeof(Transform)) return go.transform;
				if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return go.AddComponent(type);
				go.AddComponent<MeshRenderer>();
				return go;
			}
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The thing you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original is Component comp ? comp.m_GameObject : null);
			if (srcGo == null)
			{
				var copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(srcGo, null, map);
			foreach (var pair in map)
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, 0);
			root.name = srcGo.name + "(Clone)";
			root.m_Transform.m_LocalScale = srcGo.m_Transform.m_LocalScale;
			root.m_Transform.position = placed ? position : srcGo.m_Transform.position;
			root.m_Transform.rotation = placed ? rotation : srcGo.m_Transform.rotation;
			RefreshActive(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, false);
			g.tag = src.tag;
			g.layer = src.layer;
			g.isStatic = src.isStatic;
			g.m_ActiveSelf = src.m_ActiveSelf;
			var t = g.m_Transform;
			var st = src.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			map[src] = g;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = g;
				g.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in st.m_Children) CloneTree(child.m_GameObject, t, map);
			return g;
		}

		// Copies what the engine serializes: for the game's types public and [SerializeField] fields, for the
		// stand-in's own types every field not [NonSerialized]. References into the copied tree are re-pointed.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (var ty = src.GetType(); ty != null && ty != typeof(object); ty = ty.BaseType)
			{
				bool own = ty.Assembly == typeof(Object).Assembly;
				foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!own && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					var v = CopyValue(f.GetValue(src), f.FieldType, map, depth, out bool ok);
					if (ok) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Type ft, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (typeof(Object).IsAssignableFrom(ft))
				return v is Object o && map.TryGetValue(o, out var m) ? m : v;
			if (ft == typeof(string)) return v ?? "";
			if (ft.IsPrimitive || ft.IsEnum) return v;
			if (ft.IsArray)
			{
				var et = ft.GetElementType();
				if (ft.GetArrayRank() != 1 || !Serializable(et)) { ok = false; return null; }
				var a = v as Array;
				var n = Array.CreateInstance(et, a == null ? 0 : a.Length);
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), et, map, depth, out _), i);
				return n;
			}
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = ft.GetGenericArguments()[0];
				if (!Serializable(et)) { ok = false; return null; }
				var n = (IList)Activator.CreateInstance(ft);
				if (v is IList l) foreach (var x in l) n.Add(CopyValue(x, et, map, depth, out _));
				return n;
			}
			if (!Serializable(ft)) { ok = false; return null; }
			if (ft.IsValueType) return v;
			if (depth >= 7) { ok = false; return null; }
			var copy = Activator.CreateInstance(ft, true);
			if (v != null) CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		static bool Serializable(Type t)
		{
			if (typeof(Object).IsAssignableFrom(t) || t == typeof(string) || t.IsPrimitive || t.IsEnum) return true;
			if (t.IsArray || t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(Object).Assembly) return t.IsValueType || t.IsSerializable;
			string asm = t.Assembly.GetName().Name;
			if (t.Assembly == typeof(object).Assembly || asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm.StartsWith("Newtonsoft")) return false;
			return t.IsSerializable && (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
		}
	}
}
