// Stand-in for the engine's player loop: scenes, messages, coroutines, trigger checks, end of frame.
// The host program registers the scene builders and prefabs and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> unawake = new List<MonoBehaviour> ();
		internal static List<Object> toDestroy = new List<Object> ();
		internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)> ();
		static string lastLine;
		internal static string sceneToLoad, activeScene;
		internal static float time, levelLoadTime;
		internal static int frame;
		public static bool quit;

		public static void Reset ()
		{
			foreach (GameObject g in objects.ToList ())
				Kill (g);
			unawake.Clear ();
			toDestroy.Clear ();
			routines.Clear ();
			overlaps.Clear ();
			scenes.Clear ();
			prefabs.Clear ();
			sceneToLoad = null;
			time = levelLoadTime = frame = 0;
			quit = false;
			GUI.color = new Color (1, 1, 1, 1);
			PlayerPrefs.Load ();
		}

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		public static void RegisterPrefab (string path, Func<GameObject> build)
		{
			prefabs [path] = build;
		}

		public static void Print (string line, bool once = false)
		{
			if (once && line == lastLine)
				return;
			lastLine = line;
			Console.WriteLine (line);
		}

		public static void Load (string name)
		{
			foreach (GameObject g in objects.Where (g => !g.Persistent).ToList ())
				Kill (g);
			activeScene = name;
			levelLoadTime = time;
			scenes [name] ();
			Wake ();
			DestroyQueued ();
			Print ("Scene loaded: " + name);
		}

		internal static void Wake ()
		{
			List<MonoBehaviour> list = unawake.ToList ();
			unawake.Clear ();
			foreach (MonoBehaviour b in list)
				Send (b, "Awake");
		}

		internal static void Send (Component c, string message, params object[] args)
		{
			MethodInfo m;
			if (!messages.TryGetValue ((c.GetType (), message), out m))
				messages [(c.GetType (), message)] = m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
		}

		static void SendAll (string message)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started)
					Send (b, message);
		}

		public static void Frame (Touch? touch = null, string key = null)
		{
			Input.touch = touch;
			Input.keyBefore = Input.keyNow;
			Input.keyNow = key;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			SendAll ("Update");
			foreach (Routine r in routines.ToList ())
				if (r.wait == null ? r.frame < frame : r.wait is WaitForSeconds && time >= r.until)
					Resume (r);
			Triggers ();
			SendAll ("LateUpdate");
			SendAll ("OnGUI");
			foreach (Routine r in routines.ToList ())
				if (r.wait is WaitForEndOfFrame)
					Resume (r);
			time += Time.deltaTime;
			frame++;
			DestroyQueued ();
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				Load (name);
			}
		}

		internal static void Step (Routine r)
		{
			if (!r.body.MoveNext ())
				return;
			r.wait = r.body.Current;
			r.frame = frame;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null)
				r.until = time + w.seconds;
			routines.Add (r);
		}

		static void Resume (Routine r)
		{
			routines.Remove (r);
			if (r.owner && r.owner.gameObject.activeInHierarchy)
				Step (r);
		}

		static void Triggers ()
		{
			Collider2D[] boxes = Object.FindObjectsOfType<Collider2D> ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			// Only the trigger's own behaviours get OnTriggerEnter2D or OnTriggerStay2D, and a
			// pair that stops overlapping gets no OnTriggerExit2D; Unity also messages the other
			// collider and sends exit.
			foreach (Collider2D trigger in boxes.Where (b => b.isTrigger))
				foreach (Collider2D other in boxes.Where (b => !b.isTrigger))
					if (trigger.Overlaps (other)) {
						now.Add ((trigger, other));
						foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour> ())
							Send (b, overlaps.Contains ((trigger, other)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", other);
					}
			overlaps = now;
		}

		static void DestroyQueued ()
		{
			List<Object> list = toDestroy.ToList ();
			toDestroy.Clear ();
			foreach (Object o in list) {
				if (o is GameObject)
					Kill ((GameObject)o);
				else
					o.destroyed = true;
			}
		}

		/// <summary>
		/// Destroyed objects get no OnDisable or OnDestroy message here, which Unity would send.
		/// </summary>
		static void Kill (GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList ())
				Kill (child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove (g);
		}
	}
}
