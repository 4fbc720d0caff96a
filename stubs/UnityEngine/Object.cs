// Stand-in for the engine's object model: Object, GameObject, components, transforms, behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static void Destroy (Object o)
		{
			Engine.toDestroy.Add (o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.persistent = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The copy is rebuilt by calling the original's prefab builder, so an object without
			// one cannot be instantiated and later changes to the original are not copied; Unity
			// clones any object with its current state.
			GameObject copy = ((GameObject)original).prefab ();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake ();
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool persistent;
		internal Func<GameObject> prefab;
		public string tag = "Untagged";
		public Transform transform;

		internal GameObject (string name, Func<GameObject> prefab)
		{
			this.name = name;
			this.prefab = prefab;
		}

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)Add (types.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ());
			foreach (Type t in types.Where (t => t != typeof(RectTransform)))
				Add ((Component)Activator.CreateInstance (t));
			Engine.objects.Add (this);
		}

		Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour)
				Engine.unawake.Add ((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// No OnEnable or OnDisable message is sent, unlike Unity.
			activeSelf = value;
		}

		internal bool Persistent {
			get { return persistent || (transform.parent != null && transform.parent.gameObject.Persistent); }
		}

		public static GameObject Find (string name)
		{
			// Matches the exact name only; Unity also accepts a path with slashes.
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return transform.Tree ().Where (t => t.gameObject.activeInHierarchy).SelectMany (t => t.gameObject.components).OfType<T> ().ToArray ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return default(T);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		/// <summary>
		/// position and rotation are plain world values: moving or turning a parent leaves its
		/// children where they were, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string path)
		{
			return Find (path);
		}

		internal IEnumerable<Transform> Tree ()
		{
			return new[] { this }.Concat (children.SelectMany (c => c.Tree ()));
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Step (new Engine.Routine { owner = this, body = routine });
		}
	}
}
