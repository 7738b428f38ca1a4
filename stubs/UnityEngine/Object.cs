// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. A destroyed object equals null and is false, as in Unity. The frame loop, messages,
// Instantiate and scenes live in World.cs; the host's calls in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Dead => destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.Dead;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => World.Clone(original, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => World.Clone(original, position, rotation);
		public static void Destroy(Object obj) { if (obj) World.pendingDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;
		/// <summary>
		/// Components on inactive objects are returned too, since only destroyed objects and assets
		/// are filtered out, whereas Unity's FindObjectsOfType leaves out components on inactive
		/// objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) => World.Live().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool awake, pending = true, keep, asset, active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			World.objects.Add(this);
		}

		internal bool IsAsset => transform.root.gameObject.asset;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.p is null || transform.p.gameObject.activeInHierarchy);

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (awake && activeInHierarchy) World.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);

		public void SetActive(bool value)
		{
			if (active == value) return;
			var was = activeInHierarchy;
			active = value;
			if (!pending && !IsAsset && was != activeInHierarchy) World.Activate(this, value);
		}

		/// <summary>
		/// No overload here requires a receiver and the options argument is ignored, so a message
		/// that no script takes passes silently; in Unity the overloads without options use
		/// RequireReceiver and log an error when nothing takes the message.
		/// </summary>
		public void SendMessage(string methodName) => World.Send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => World.Send(this, methodName, value, true);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => World.Send(this, methodName, value, true);
		public void BroadcastMessage(string methodName) => World.Broadcast(this, methodName, null, false);
		public void BroadcastMessage(string methodName, object value) => World.Broadcast(this, methodName, value, true);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => World.Broadcast(this, methodName, value, true);

		/// <summary>Live, active scene objects only.</summary>
		public static GameObject Find(string name) => World.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		internal override bool Dead => destroyed || go.destroyed;

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => go.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => go.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so turning it on or off sends neither OnEnable nor OnDisable, as
		/// Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => p;
			set
			{
				var pos = position;
				var rot = rotation;
				p?.children.Remove(this);
				p = value is null || value.Dead ? null : value;
				p?.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root => p is null ? this : p.root;
		public int childCount => children.Count;

		/// <summary>Parent position plus parent rotation times local position; scale plays no part.</summary>
		public Vector3 position
		{
			get => p is null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p is null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
		}

		public Quaternion rotation
		{
			get => p is null ? localRotation : p.rotation * localRotation;
			set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		/// <summary>
		/// Only direct children are matched, by exact name, so a path such as "a/b" finds nothing
		/// here, unlike Unity's Transform.Find, which follows slash-separated paths.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			if (worldPosition - position != Vector3.zero) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}
}
