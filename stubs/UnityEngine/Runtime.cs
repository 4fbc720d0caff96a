// Stand-in for the engine's runtime services: time, input, screen, application, saved prefs, resources,
// logging. Where the engine would open, send or write, one line is printed instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Always one sixtieth of a second here, whereas Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float timeSinceLevelLoad { get { return Engine.time - Engine.levelLoadTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape, Space }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
		public float deltaTime;
	}

	public static class Input
	{
		internal static Touch? touch;
		internal static string keyNow, keyBefore;

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch (int index)
		{
			// The index is ignored and the one stored touch comes back, while Unity throws for an
			// index past touchCount.
			return touch.Value;
		}

		public static bool GetKey (KeyCode key)
		{
			return keyNow == key.ToString ().ToLower ();
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return GetKey (key) && keyBefore != keyNow;
		}

		public static bool GetKeyUp (string key)
		{
			return keyBefore == key && keyNow != key;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 pixels and 160 dpi, unlike Unity, which reports the real display.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static float dpi { get { return 160; } }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the device the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return Path.Combine (Directory.GetCurrentDirectory (), "Data"); } }
		public static string persistentDataPath { get { return Path.Combine (Directory.GetCurrentDirectory (), "Persistent"); } }

		public static void OpenURL (string url)
		{
			Engine.Print ("Open URL: " + url);
		}

		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Engine.quit = true;
			Engine.Print ("Quit");
		}

		public static void CaptureScreenshot (string path, int superSize = 1)
		{
			if (Path.GetFileName (path) == path)
				path = Path.Combine (persistentDataPath, path);
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			// Writes an empty file and ignores superSize, where Unity writes a PNG image of the
			// frame.
			File.WriteAllBytes (path, new byte[0]);
			Engine.Print ("Screenshot: " + path);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		internal static void Load ()
		{
			values = File.Exists (FilePath) ? File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
		}

		public static int GetInt (string key, int defaultValue)
		{
			return values.ContainsKey (key) ? int.Parse (values [key]) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value.ToString ();
		}

		public static string GetString (string key, string defaultValue)
		{
			return values.ContainsKey (key) ? values [key] : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteKey (string key)
		{
			values.Remove (key);
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (FilePath, values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			if (Engine.prefabs.ContainsKey (path))
				return new GameObject (path, Engine.prefabs [path]);
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".xml"))
				return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file + ".xml") };
			return File.Exists (file + ".png") ? new Texture2D { name = Path.GetFileName (path) } : null;
		}

		public static T Load<T> (string path) where T : Object
		{
			Object o = Load (path);
			if (typeof(T) == typeof(Sprite) && o is Texture2D)
				return (T)(Object)new Sprite { name = o.name };
			return o as T;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Print ("Log: " + message);
		}

		public static void LogWarning (object message)
		{
			Engine.Print ("Warning: " + message);
		}
	}

	[AttributeUsage (AttributeTargets.All)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip)
		{
		}
	}

	[AttributeUsage (AttributeTargets.All)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AndroidJavaObject
	{
		readonly string label;

		public AndroidJavaObject (string className, params object[] args)
		{
			label = className;
			if (!(this is AndroidJavaClass))
				Engine.Print ("Android: new " + className + "(" + string.Join (", ", args) + ")");
		}

		public void Call (string method, params object[] args)
		{
			Invoke (method, args);
		}

		public T Call<T> (string method, params object[] args)
		{
			return Result<T> (Invoke (method, args));
		}

		public T CallStatic<T> (string method, params object[] args)
		{
			return Result<T> (Invoke (method, args));
		}

		public T GetStatic<T> (string field)
		{
			return Result<T> (label + "." + field);
		}

		string Invoke (string method, object[] args)
		{
			string call = label + "." + method + "(" + string.Join (", ", args) + ")";
			Engine.Print ("Android: " + call);
			return call;
		}

		static T Result<T> (string value)
		{
			return (T)(typeof(T) == typeof(string) ? value : (object)new AndroidJavaClass (value));
		}

		public override string ToString ()
		{
			return label;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
