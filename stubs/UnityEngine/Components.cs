// Stand-in for the engine's built-in components and assets: cameras, 2D boxes, renderers, animator,
// audio, GUI, yield instructions, scene manager, analytics and the UI widgets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect (0, 0, 1, 1);
		public float orthographicSize = 5;

		public float aspect {
			get { return rect.width * Screen.width / (rect.height * Screen.height); }
		}

		public int pixelHeight {
			get { return Mathf.RoundToInt (rect.height * Screen.height); }
		}

		public Ray ScreenPointToRay (Vector3 point)
		{
			float x = (point.x / Screen.width - rect.x) / rect.width - 0.5f;
			float y = (point.y / Screen.height - rect.y) / rect.height - 0.5f;
			return new Ray (transform.position + new Vector3 (x * aspect, y, 0) * 2 * orthographicSize, Vector3.forward);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size;

		/// <summary>
		/// Boxes are compared as squares aligned with the axes around transform.position, ignoring
		/// rotation; in Unity a box collider turns with its object.
		/// </summary>
		internal bool Overlaps (Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Mathf.Abs (a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs (a.y - b.y) < (size.y + other.size.y) / 2;
		}

		internal bool Contains (Vector2 p)
		{
			Vector3 c = transform.position;
			return Mathf.Abs (p.x - c.x) <= size.x / 2 && Mathf.Abs (p.y - c.y) <= size.y / 2;
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform {
			get { return collider.transform; }
		}

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			// The direction is ignored: the first enabled collider whose box holds the origin is
			// returned, whereas Unity casts along the direction and returns the nearest hit.
			return new RaycastHit2D { collider = Object.FindObjectsOfType<Collider2D> ().FirstOrDefault (c => c.enabled && c.Contains (origin)) };
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public int sortingOrder;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.ContainsKey (name) && bools [name];
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void Play ()
		{
			// Prints the object's name instead of playing a clip, and prints nothing while muted;
			// Unity plays a muted source silently.
			if (!mute)
				Engine.Print ("Sound: " + name, true);
		}
	}

	public static class GUI
	{
		public static Color color;
		public static int depth;

		/// <summary>
		/// Draws nothing, unlike Unity.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image)
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.activeScene };
		}

		public static void LoadScene (string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Print ("Analytics: " + customEventName + " " + string.Join (", ", eventData.Select (p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in listeners)
				call ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		public Image image {
			get { return GetComponent<Image> (); }
		}
	}
}
