// Stand-in for the Unity engine (UnityEngine.dll), which is not rebuilt here: objects, components,
// behaviours and transforms, with only the members that the scripts call. See Engine.cs for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// As in Unity, a destroyed object is false and equals null.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal virtual void Kill() { destroyed = true; }

		public static GameObject Instantiate(GameObject original)
		{
			var made = new List<Component>();
			GameObject copy = Clone(original, null, made);
			copy.name = original.name + "(Clone)";
			// Awake runs here for every copied component, even on inactive objects; Unity waits
			// until such an object becomes active.
			foreach (Component c in made)
				Engine.Call(c, "Awake");
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, List<Component> made)
		{
			var go = new GameObject(source.name) { layer = source.layer };
			go.SetActive(source.activeSelf);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				// Only public fields are copied, and references as they are: Unity also copies
				// serialized private fields and points references into the cloned hierarchy at the
				// new copies.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(copy, f.GetValue(c));
				copy.gameObject = go;
				go.components.Add(copy);
				made.Add(copy);
			}
			foreach (Transform child in source.transform)
				Clone(child.gameObject, go.transform, made);
			return go;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Done at the end of the frame in which the delay runs out, as in Unity.
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroys.Add(Tuple.Create(obj, Engine.clock + t));
		}

		public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.all)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T found)
							return found;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.all.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building)
				Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		// Like Unity, neither message reaches an inactive object.
		public void SendMessage(string methodName, object value)
		{
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					Engine.Call(c, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			SendMessage(methodName, value);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, value);
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Component c in components)
				c.Kill();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Kill();
			transform.parent?.children.Remove(transform);
			Engine.all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, null, routine); }

		public void StartCoroutine(string methodName)
		{
			Engine.Run(this, methodName, (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		// The world rotation; a parent's rotation is not composed with it.
		public Quaternion rotation;

		public Vector3 position
		{
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Vector3 forward { get { return rotation.forward; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public Transform FindChild(string childName) { return children.Find(c => c.gameObject.name == childName); }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}
}
