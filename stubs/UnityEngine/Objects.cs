/*
 * Stand-in for the Unity engine (headless): objects, game objects, components and transforms.
 * Destroy takes effect at once, after which the object compares equal to null as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) { return aNull && bNull; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// No OnDestroy message is sent here, while Unity calls OnDestroy on destroyed behaviours
		/// that had been active; a Transform passed in is removed from its object, whereas Unity
		/// refuses to destroy a Transform.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o == null) { return; }
			if (o is GameObject) { ((GameObject)o).destroy(); }
			else if (o is Component) { Component c = (Component)o; c.gameObject.components.Remove(c); c.destroyed = true; }
			else { o.destroyed = true; }
		}

		/// <summary>Copies a game object's hierarchy: names, transforms and active state.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Object o = original;
			GameObject source = o is Component ? ((Component)o).gameObject : (GameObject)o;
			GameObject copy = source.copy(null);
			return original is Transform ? (T)(Object)copy.transform : (T)(Object)copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		/// <summary>
		/// The default name is GameObject, unlike Unity, whose parameterless constructor names it
		/// New Game Object.
		/// </summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only stores the flag, whereas Unity's SetActive also sends OnEnable or OnDisable and may
		/// run Awake.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour) { ((MonoBehaviour)c).awake(); }
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) { if (c is T) { return c as T; } }
			return null;
		}

		internal void destroy()
		{
			foreach (Transform child in transform.children.ToArray()) { child.gameObject.destroy(); }
			if (transform.parent != null) { transform.parent.children.Remove(transform); }
			foreach (Component c in components) { c.destroyed = true; }
			destroyed = true;
			all.Remove(this);
		}

		internal GameObject copy(Transform parent)
		{
			GameObject g = new GameObject(name);
			g.activeSelf = activeSelf;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Transform child in transform.children) { child.gameObject.copy(g.transform); }
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		/// <summary>Keeps the world position, rotation and scale by default, as Unity does.</summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent != null) { _parent.children.Remove(this); }
			_parent = p;
			if (p != null) { p.children.Add(this); }
			if (worldPositionStays)
			{
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				rotation = rot;
				position = pos;
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 r = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(r.x / s.x, r.y / s.y, r.z / s.z);
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		/// <summary>
		/// Matches direct children by exact name only, while Unity's Find also follows
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform c in children) { if (c.name == n) { return c; } }
			return null;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void awake()
		{
			if (awoken) { return; }
			awoken = true;
			PlayerLoop.Call(this, "Awake");
		}

		/// <summary>
		/// Starts even when the game object is inactive, whereas Unity refuses to start a coroutine
		/// on an inactive object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(c);
			c.step();
			return c;
		}
	}

	public class YieldInstruction {}

	public class WaitForEndOfFrame : YieldInstruction {}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Runs an IEnumerator a step a frame, waiting on the yield values Unity knows.</summary>
	public class Coroutine : YieldInstruction
	{
		MonoBehaviour _owner;
		Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		float _waitLeft;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _stack.Push(routine); }

		internal void step()
		{
			// This check ends the routine only for a destroyed owner; Unity also stops a
			// behaviour's coroutines when its game object is deactivated.
			if (_owner == null) { done = true; return; }
			if (_wait is WaitForSeconds && (_waitLeft -= Time.deltaTime) > 0) { return; }
			if (_wait is WWW && !((WWW)_wait).isDone) { return; }
			if (_wait is Coroutine && !((Coroutine)_wait).done) { return; }
			_wait = null;
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				if (!top.MoveNext()) { _stack.Pop(); continue; }
				if (top.Current is IEnumerator) { _stack.Push((IEnumerator)top.Current); continue; }
				_wait = top.Current;
				if (_wait is WaitForSeconds) { _waitLeft = ((WaitForSeconds)_wait).seconds; }
				return;
			}
			done = true;
		}
	}
}
