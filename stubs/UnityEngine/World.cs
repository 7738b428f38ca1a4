// Stand-in for the Unity engine's player loop: the live objects, messages by name, coroutines,
// Instantiate, end-of-frame Destroy and level loads. The host drives it through Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<Object> pendingDestroy = new HashSet<Object>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static int frame;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.IsAsset).ToList();

		static IEnumerable<MonoBehaviour> Running() =>
			Live().Where(g => g.awake && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static MethodInfo Method(Type type, string name, bool hasValue)
		{
			if (methods.TryGetValue((type, name, hasValue), out var found)) return found;
			var all = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				all.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name && m.GetParameters().Length <= 1));
			found = all.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? all.FirstOrDefault();
			return methods[(type, name, hasValue)] = found;
		}

		/// <summary>Calls the named method of a script, passing the value only to a method that takes
		/// one, and starts a returned IEnumerator as a coroutine. A script's exception is logged.</summary>
		internal static void Invoke(Component c, string name, object value = null, bool hasValue = false)
		{
			if (!(c is MonoBehaviour mb) || !mb) return;
			var m = Method(mb.GetType(), name, hasValue);
			if (m == null) return;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				if (m.Invoke(mb, args) is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException);
			}
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			if (!g || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray()) Invoke(c, name, value, hasValue);
		}

		internal static void Broadcast(GameObject g, string name, object value, bool hasValue)
		{
			Send(g, name, value, hasValue);
			foreach (Transform child in g.transform) Broadcast(child.gameObject, name, value, hasValue);
		}

		internal static void Wake(Component c)
		{
			Invoke(c, "Awake");
			Invoke(c, "OnEnable");
		}

		/// <summary>Wakes (Awake, OnEnable) or re-enables an object and its active children, or sends
		/// OnDisable when it goes inactive.</summary>
		internal static void Activate(GameObject g, bool on)
		{
			if (on && !g.awake)
			{
				g.awake = true;
				g.pending = false;
				foreach (var c in g.components.ToArray()) Wake(c);
			}
			else if (g.awake) foreach (var c in g.components.ToArray()) Invoke(c, on ? "OnEnable" : "OnDisable");
			foreach (var child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		/// <summary>Objects the host built wake together, like a loaded scene; inactive ones wait for
		/// SetActive(true).</summary>
		internal static void WakePending()
		{
			// Activating a parent wakes its children, so each object's pending flag is read as the loop reaches it.
			foreach (var g in Live())
				if (g.pending && g.activeInHierarchy && (g.transform.p is null || g.transform.p.gameObject.awake)) Activate(g, true);
			foreach (var g in objects) g.pending = false;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
				return false;
			}
			r.frame = frame;
			// Any other yielded value waits just one frame here, including a Coroutine from
			// StartCoroutine; Unity waits for a yielded Coroutine to finish.
			r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			return true;
		}

		/// <summary>Coroutines of destroyed or inactive objects stop; WaitForSeconds counts scaled time.</summary>
		static void RunRoutines()
		{
			foreach (var r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.now >= r.until - 1e-6 && !Advance(r)) routines.Remove(r);
			}
		}

		static void Each(string name)
		{
			foreach (var mb in Running())
				if (mb && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Invoke(mb, name);
		}

		internal static void Step()
		{
			frame++;
			// Every frame lasts a fixed timeScale/60 seconds, and FixedUpdate and Physics.Step run
			// once per frame with that same time; Unity measures real frame time and runs
			// FixedUpdate on its own fixed step, zero or more times a frame.
			Time.deltaTime = Time.timeScale / 60f;
			Time.now += Time.deltaTime;
			WakePending();
			foreach (var mb in Running())
			{
				if (mb.started || !mb.enabled || !mb || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Invoke(mb, "Start");
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			RunRoutines();
			Each("LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it several times a frame, once per
			// GUI event.
			Each("OnGUI");
			while (pendingDestroy.Count > 0)
			{
				var list = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			if (pendingLevel != null) Load();
			Input.touches = new Touch[0];
			Input.keysUp.Clear();
		}

		/// <summary>Children go too; OnDisable is sent; the object leaves its parent.</summary>
		static void DestroyNow(Object o)
		{
			// OnDestroy is never sent, and destroying a single component sends it no OnDisable;
			// Unity sends OnDisable to an enabled behaviour on an active object and then sends
			// OnDestroy.
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				var wasActive = g.awake && g.activeInHierarchy;
				foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (wasActive) foreach (var c in g.components.ToArray()) Invoke(c, "OnDisable");
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
				g.transform.p?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.go.components.Remove(c);
			}
		}

		static void Load()
		{
			var name = pendingLevel;
			pendingLevel = null;
			objects.RemoveAll(g => g.IsAsset);
			foreach (var g in Live().Where(g => g.transform.p is null && !g.keep).ToList()) DestroyNow(g);
			scenes[name]();
			Application.loadedLevelName = name;
			WakePending();
			foreach (var g in Live()) Send(g, "OnLevelWasLoaded", null, false);
		}

		/// <summary>Copies the whole hierarchy, names the root "&lt;name&gt;(Clone)", copies the serialised
		/// fields with references inside the copy pointing at the copies, and wakes the copy at once.</summary>
		internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			if (copy.activeSelf) Activate(copy, true);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active, pending = false };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.p = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !f.FieldType.IsInterface && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is System.Array a)
			{
				var n = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) n.Add(Map(item, map));
				return n;
			}
			// Any other reference is shared by the original and the copy, while Unity's
			// Instantiate gives the copy its own instances of serialised plain classes.
			return value;
		}

		internal static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			scenes.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
		}
	}
}
