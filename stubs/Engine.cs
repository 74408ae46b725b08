// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, SerializeField, WaitForSeconds): a scene of GameObjects with their
// components, and the frame loop that EngineHost drives. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Deep copy of a GameObject tree with its components, placed in the scene.</summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			// A component passed in throws here, where Unity clones that component's object. Awake
			// also runs on inactive parts of the copy, which Unity defers until they are
			// activated.
			GameObject go = original as GameObject;
			GameObject copy = go.Copy (null);
			copy.Awake ();
			return copy as T;
		}

		public static void Destroy (Object obj)
		{
			// Removal takes effect at once here, while Unity destroys the object at the end of the
			// current frame.
			if (obj is GameObject) {
				((GameObject)obj).DestroyTree ();
			} else if (obj is Component) {
				Component c = (Component)obj;
				c.gameObject.m_components.Remove (c);
			}
		}

		/// <summary>The components of that type on active objects of the scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Scene.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.m_components.OfType<T> ()).ToArray ();
		}
	}

	/// <summary>The objects of the running scene, in the order they were made.</summary>
	public static class Scene
	{
		public static readonly List<GameObject> Objects = new List<GameObject> ();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component> ();
		bool m_active = true;
		internal bool m_inScene;
		public int layer;
		public readonly Transform transform;

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			m_components.Add (transform);
			if (inScene) {
				m_inScene = true;
				Scene.Objects.Add (this);
			}
		}

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { m_active = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			if (m_inScene && c is MonoBehaviour) {
				((MonoBehaviour)(Component)c).Call ("Awake");
			}
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			m_components.Add (c);
		}

		public T GetComponent<T> () where T : class
		{
			return m_components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>This object and its children, active ones only.</summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> found = new List<T> ();
			if (activeInHierarchy) {
				found.AddRange (m_components.OfType<T> ());
				foreach (Transform child in transform) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
				}
			}
			return found.ToArray ();
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (name, true);
			copy.m_active = m_active;
			copy.layer = layer;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.m_parent = parent;
			foreach (Component c in m_components.Skip (1)) {
				copy.Attach (c.Clone ());
			}
			foreach (Transform child in transform) {
				copy.transform.m_children.Add (child.gameObject.Copy (copy.transform).transform);
			}
			return copy;
		}

		internal void Awake ()
		{
			foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour> ().ToList ()) {
				b.Call ("Awake");
			}
			foreach (Transform child in transform.m_children.ToList ()) {
				child.gameObject.Awake ();
			}
		}

		internal void DestroyTree ()
		{
			transform.parent = null;
			foreach (Transform child in transform.m_children.ToList ()) {
				child.gameObject.DestroyTree ();
			}
			Scene.Objects.Remove (this);
			m_inScene = false;
			m_active = false;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		internal Component Clone ()
		{
			// This is a shallow copy. References into the original tree are not remapped to the
			// copy as Unity does, and the copy of a MonoBehaviour that has already started never
			// gets Start.
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal float m_resumeAt;
		internal bool m_done;
	}

	public class WaitForSeconds
	{
		internal float m_seconds;

		public WaitForSeconds (float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>
	/// Awake when added, Start before its first Update, then Update and LateUpdate each frame,
	/// private ones too, while enabled and active.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine> ();
		internal bool m_started;

		internal void Call (string method)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters ().Length == 0) {
				m.Invoke (this, null);
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_routine = routine, m_owner = this };
			s_coroutines.Add (c);
			Step (c);
			return c;
		}

		public void StopCoroutine (Coroutine c)
		{
			c.m_done = true;
			s_coroutines.Remove (c);
		}

		internal static void Step (Coroutine c)
		{
			if (!c.m_routine.MoveNext ()) {
				c.m_done = true;
				s_coroutines.Remove (c);
				return;
			}
			WaitForSeconds wait = c.m_routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds resumes after about one frame here,
			// including a nested coroutine. Unity waits for a nested coroutine to finish.
			c.m_resumeAt = Time.time + (wait != null ? wait.m_seconds : 0.0001f);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return m_parent; }
			// The local position is kept, so the world position moves with the new parent. Unity's
			// parent setter keeps the world position instead.
			set {
				if (m_parent != null) {
					m_parent.m_children.Remove (this);
				}
				m_parent = value;
				if (value != null) {
					value.m_children.Add (this);
				}
			}
		}

		public Quaternion rotation { get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; } }

		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
			set { localPosition = m_parent == null ? value : Quaternion.Inverse (m_parent.rotation) * (value - m_parent.position); }
		}

		public IEnumerator GetEnumerator ()
		{
			return m_children.ToList ().GetEnumerator ();
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
