// Stand-in for the Unity engine (UnityEngine), which can't run here and is not rebuilt: a plain
// scene graph, the player loop (Awake, OnEnable, Start, Update, Invoke, coroutines), PlayerPrefs
// in a text file, and the few engine types the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool (Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Refresh (this);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		// self and descendants in hierarchy order, inactive objects skipped
		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Tree (this).Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		// a component added to an inactive object wakes on the object's first activation
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Engine.Refresh (this);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null) up.children.Remove (this); else Engine.roots.Remove (gameObject);
				up = value;
				if (up != null) up.children.Add (this); else Engine.roots.Add (gameObject);
				Engine.Refresh (gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awake, live, started;

		public bool enabled
		{
			get { return on; }
			set { on = value; Engine.Refresh (gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (Tuple.Create (Engine.now + (long)Math.Round (time * 1000), this, methodName));
		}

		// runs to the first yield at once, then one step a frame while the object stays on
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.coroutines.Add (Tuple.Create (this, routine));
		}
	}

	// the player loop; the start loads a scene and runs its frames through it
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Tuple<long, MonoBehaviour, string>> invokes = new List<Tuple<long, MonoBehaviour, string>> ();
		internal static List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>> ();
		internal static long now;

		// a new scene: nothing of the old one runs on, and the saved preferences are read anew
		public static void Load ()
		{
			roots.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			now = 0;
			Time.time = 0;
			Application.quit = false;
			PlayerPrefs.values = null;
		}

		public static void Frame (float deltaTime)
		{
			now += (long)Math.Round (deltaTime * 1000);
			Time.time = now / 1000f;
			Time.deltaTime = deltaTime;
			List<Behaviour> running = roots.ToList ().SelectMany (Tree).SelectMany (g => g.components.OfType<Behaviour> ()).Where (b => b.live).ToList ();
			foreach (Behaviour b in running)
				if (b.live && !b.started) { b.started = true; Call (b, "Start"); }
			foreach (Behaviour b in running)
				if (b.live) Call (b, "Update");
			foreach (var i in invokes.Where (i => i.Item1 <= now).ToList ()) {
				invokes.Remove (i);
				Call (i.Item2, i.Item3);
			}
			foreach (var c in coroutines.ToList ())
				if (coroutines.Contains (c) && !c.Item2.MoveNext ()) coroutines.Remove (c);
		}

		internal static IEnumerable<GameObject> Tree (GameObject g)
		{
			return new[] { g }.Concat (g.transform.children.ToList ().SelectMany (t => Tree (t.gameObject)));
		}

		// Awake on first activation, OnEnable on each; switching off stops the object's coroutines
		internal static void Refresh (GameObject top)
		{
			foreach (GameObject g in Tree (top).ToList ())
				foreach (Behaviour b in g.components.OfType<Behaviour> ().ToList ()) {
					bool on = g.activeInHierarchy;
					if (on && !b.awake) { b.awake = true; Call (b, "Awake"); }
					if (on && b.enabled && !b.live) { b.live = true; Call (b, "OnEnable"); }
					if (!(on && b.enabled)) b.live = false;
					if (!on) coroutines.RemoveAll (c => c.Item1 == b);
				}
		}

		// found by name whatever its access; an exception is logged and the frame goes on, as in the engine
		static void Call (Behaviour b, string method)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				if (m != null) m.Invoke (b, null);
			}
			catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color green { get { return new Color { g = 1, a = 1 }; } }
	}

	public enum KeyCode { Escape }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// values kept in a plain text file in the working folder, read on first use and written by Save
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values ()
		{
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file))
						values[line.Split ('=')[0]] = int.Parse (line.Split ('=')[1]);
			}
			return values;
		}

		public static bool HasKey (string key) { return Values ().ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return HasKey (key) ? values[key] : defaultValue; }
		public static void SetInt (string key, int value) { Values ()[key] = value; }
		public static void Save () { File.WriteAllLines (file, Values ().Select (p => p.Key + "=" + p.Value)); }
	}

	// there is no browser here: both say on the console what they were asked
	public static class Application
	{
		// tells the start to end
		public static bool quit;

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			quit = true;
		}

		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class GUIText : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
	}
}
