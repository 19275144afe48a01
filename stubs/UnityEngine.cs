// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// plus a frame step, a key press and scene loading for the engine's part. No renderer, physics or
// sound output: objects keep their values, and a clip "plays" for its length in game time.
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

		// No renderer: there is no native memory to free.
		public static void Destroy (Object obj)
		{
		}
	}

	public class GameObject : Object
	{
		// The loaded scene.
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		bool activeSelf = true;

		/// <summary>
		/// Unnamed objects are called "GameObject" here; Unity names them "New Game Object".
		/// </summary>
		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently here; Unity's default SendMessage
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				behaviour.Call (methodName, value);
			}
		}

		/// <summary>
		/// Only an exact name matches here; Unity's GameObject.Find also accepts a path such as
		/// "a/b".
		/// </summary>
		public static GameObject Find (string name)
		{
			return scene.Find (g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null here, where Unity throws.
			return scene.Find (g => g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 position, localPosition, localEulerAngles;
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			// Positions are left as they are; Unity's parent setter keeps the world position by
			// changing the local one.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>
		/// Finds direct children by exact name only; Unity's Transform.Find also follows paths with
		/// "/".
		/// </summary>
		public Transform Find (string name)
		{
			return children.Find (t => t.gameObject.name == name);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			if (!gameObject.activeInHierarchy) {
				return new T[0];
			}
			return gameObject.components.OfType<T> ().Concat (children.SelectMany (c => c.GetComponentsInChildren<T> ())).ToArray ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			// A routine that yields null or any other value stays in the list and never resumes,
			// where Unity resumes it on the next frame.
			Engine.Advance (new Engine.Routine { steps = routine });
		}

		internal void Call (string methodName, params object[] args)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	/// <summary>
	/// The engine's part: runs the loaded scene one frame at a time.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;

		internal class Routine
		{
			public IEnumerator steps;
			public float until;
		}

		static List<Routine> routines = new List<Routine> ();

		internal static void Advance (Routine routine)
		{
			routines.Remove (routine);
			if (routine.steps.MoveNext ()) {
				if (routine.steps.Current is WaitForSeconds wait) {
					routine.until = Time.time + wait.seconds;
				}
				routines.Add (routine);
			}
		}

		/// <summary>
		/// Start once for each new enabled behaviour on an active object, then Update; then the
		/// coroutines whose wait is over, then those waiting for the end of the frame; then a
		/// requested level replaces the scene.
		/// </summary>
		public static void Step ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started && b.isActiveAndEnabled)) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.started && b.isActiveAndEnabled)) {
				behaviour.Call ("Update");
			}
			foreach (Routine routine in routines.Where (r => r.steps.Current is WaitForSeconds && Time.time >= r.until).ToList ()) {
				Advance (routine);
			}
			foreach (Routine routine in routines.Where (r => r.steps.Current is WaitForEndOfFrame).ToList ()) {
				Advance (routine);
			}
			Input.pressed = null;
			if (Application.requested != null) {
				GameObject.scene.Clear ();
				routines.Clear ();
				Application.loadedLevel = Application.requested.Value;
				Application.requested = null;
				Application.loadScene (Application.loadedLevel);
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1f;
		internal static float time;
	}

	public static class Application
	{
		internal static int? requested;
		public static int loadedLevel { get; internal set; }
		// The engine's part: builds a level's scene, as its scene file would.
		public static Action<int> loadScene;

		public static void LoadLevel (int level)
		{
			requested = level;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static KeyCode? pressed;

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed == key;
		}

		// A key press seen by the next frame.
		public static void Press (KeyCode key)
		{
			pressed = key;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live in memory for this process only; Unity writes them to persistent storage.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return prefs.TryGetValue (key, out object value) ? (int)value : 0;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static string GetString (string key)
		{
			return prefs.TryGetValue (key, out object value) ? (string)value : "";
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
			// The untyped overload always makes an AudioClip; Unity's returns whatever asset the
			// path holds.
			return Load (path, typeof(AudioClip));
		}

		/// <summary>
		/// A blank asset named after Resources/&lt;path&gt;.* in the output folder, one object per
		/// path; null when no such file is there.
		/// </summary>
		public static Object Load (string path, Type type)
		{
			if (!assets.ContainsKey (path)) {
				DirectoryInfo folder = new DirectoryInfo (Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path)));
				if (!folder.Exists || folder.GetFiles (Path.GetFileName (path) + ".*").Length == 0) {
					return null;
				}
				assets [path] = (Object)Activator.CreateInstance (type);
				assets [path].name = Path.GetFileName (path);
			}
			return assets [path];
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// The layer's index in the layers list of ProjectSettings/TagManager.asset; -1 when unknown.
		/// </summary>
		public static int NameToLayer (string layerName)
		{
			string[] lines = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
			return lines.SkipWhile (l => l.Trim () != "layers:").Skip (1).TakeWhile (l => l.Trim ().StartsWith ("-"))
				.Select (l => l.Trim ().Substring (1).Trim ()).ToList ().IndexOf (layerName);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}

		public static Color red {
			get { return new Color (1, 0, 0); }
		}
	}

	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop, playOnAwake = true;
		public float volume = 1f, spatialBlend, panStereo;
		public AudioClip clip;
		float end;

		/// <summary>
		/// isPlaying follows game time here, so at time scale 0 a clip never ends; Unity's audio
		/// runs on in real time regardless of the time scale.
		/// </summary>
		public bool isPlaying {
			get { return Time.time < end; }
		}

		public void Play ()
		{
			end = Time.time + clip.length;
			Debug.Log (gameObject.name + " plays " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Collider : Behaviour
	{
	}

	public class SphereCollider : Collider
	{
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public enum CameraClearFlags
	{
		Skybox
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public float farClipPlane = 1000f;
	}

	public class FlareLayer : Behaviour
	{
	}

	public enum TextureFormat
	{
		RGB24
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, which reports the actual screen.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	// No renderer: a texture keeps its size, and reading the screen into it changes nothing.
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY)
		{
		}

		public void Apply ()
		{
		}
	}
}
