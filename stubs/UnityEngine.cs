// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, doing their plain work so that the scripts build and run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static implicit operator bool (Object obj) => obj != null;

		// Makes a named copy of a GameObject at the point and prints it.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Debug.Log ("Instantiate " + copy.name + " at " + position);
			return copy;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component> ();

		// Starts inactive: a scene wires its fields, then activates the objects it starts with.
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; }

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// On activation the enabled scripts wake; on deactivation they get OnDisable.
		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (var behaviour in components.OfType<Behaviour> ().Where (b => b.enabled).ToArray ())
				behaviour.Switch (value);
		}

		public void SendMessage (string methodName)
		{
			foreach (var component in components.ToArray ())
				component.Call (methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		// Unity 4's shortcuts to the GameObject's active state and to the AudioSource beside this.
		public bool active { get => gameObject.activeSelf; set => gameObject.SetActive (value); }
		public AudioSource audio => GetComponent<AudioSource> ();

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		// Calls the method of that name, public or not, as the engine finds Awake, Update and the rest.
		internal void Call (string methodName)
		{
			GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke (this, null);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true, awoken, started;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject.activeSelf)
					Switch (value);
			}
		}

		public bool isActiveAndEnabled => isEnabled && gameObject.activeSelf;

		// Switched on, Awake and Start run the first time only, OnEnable every time; switched off, OnDisable.
		internal void Switch (bool on)
		{
			if (!on) {
				Call ("OnDisable");
				return;
			}
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			Call ("OnEnable");
			if (!started) {
				started = true;
				Call ("Start");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the coroutine through; its waits pass at once.
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) {
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 up => rotation * new Vector3 (0, 1, 0);

		public Vector3 TransformPoint (Vector3 point) => position + rotation * point;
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

		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => N.Vector3.Add (a, b);
		public static Vector3 operator - (Vector3 a, Vector3 b) => N.Vector3.Subtract (a, b);
		public static Vector3 operator - (Vector3 v) => N.Vector3.Negate (v);
		public static Vector3 operator * (Vector3 v, float d) => N.Vector3.Multiply (v, d);

		public override string ToString () => FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => N.Quaternion.Identity;

		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion (q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

		// Degrees, turned about z, then x, then y: the yaw-pitch-roll order.
		public static Quaternion Euler (float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);

		public static Quaternion operator * (Quaternion a, Quaternion b) => N.Quaternion.Multiply (a, b);
		public static Vector3 operator * (Quaternion q, Vector3 v) => N.Vector3.Transform (v, q);
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Time
	{
		// One frame at 50 frames a second.
		public static float deltaTime => 0.02f;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red => new Color { r = 1, a = 1 };

		public override string ToString () => FormattableString.Invariant ($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius) => Debug.Log (FormattableString.Invariant ($"DrawSphere {center} radius {radius} {color}"));
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// Hits the active terrain's ground, flat at its transform's height, within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			var terrain = Terrain.activeTerrain;
			var unit = N.Vector3.Normalize (direction);
			if (terrain == null || unit.Y >= 0)
				return false;
			float distance = (origin.y - terrain.transform.position.y) / -unit.Y;
			if (distance < 0 || distance > maxDistance)
				return false;
			hitInfo.point = N.Vector3.Add (origin, unit * distance);
			return true;
		}
	}

	public struct WheelHit
	{
		public float forwardSlip, sidewaysSlip;
		public Vector3 point;
	}

	// Keeps the values that vehicle physics would set; there is none here, so a test sets them.
	public class WheelCollider : Component
	{
		public Vector3 center;
		public float suspensionDistance, radius, steerAngle, rpm, motorTorque;
		public WheelHit groundHit;

		public bool GetGroundHit (out WheelHit hit)
		{
			hit = groundHit;
			return true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			if (isActiveAndEnabled)
				isPlaying = true;
		}

		public void Stop () => isPlaying = false;

		public void PlayOneShot (AudioClip clip)
		{
			if (isActiveAndEnabled)
				Debug.Log ("PlayOneShot " + clip.name);
		}

		void OnDisable () => Stop ();
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools[name] = value;

		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;
	}

	public class Sprite : Object
	{
	}

	// Keeps the values; Save writes them to a plain file beside the program, read back at the next start.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, object> values = Load ();

		static Dictionary<string, object> Load ()
		{
			var loaded = new Dictionary<string, object> ();
			if (File.Exists (file))
				foreach (var parts in File.ReadAllLines (file).Select (line => line.Split ('\t', 3)))
					loaded[parts[1]] = parts[0] == "Int32" ? int.Parse (parts[2]) : parts[0] == "Single" ? float.Parse (parts[2], CultureInfo.InvariantCulture) : parts[2];
			return loaded;
		}

		static T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out var value) && value is T found ? found : defaultValue;

		public static string GetString (string key, string defaultValue = "") => Get (key, defaultValue);
		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0) => Get (key, defaultValue);
		public static void SetString (string key, string value) => values[key] = value;
		public static void SetInt (string key, int value) => values[key] = value;
		public static void SetFloat (string key, float value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();

		public static void Save () => File.WriteAllLines (file, values.Select (pair => pair.Value.GetType ().Name + "\t" + pair.Key + "\t" + Convert.ToString (pair.Value, CultureInfo.InvariantCulture)));
	}

	public static class Application
	{
		// The game's anti-tamper check: this stand-in can vouch for no build, so it always answers false.
		public static bool genuine => false;

		public static bool quitRequested { get; private set; }
		public static int loadedLevel { get; private set; }

		// Does not end the process: marks the quit, so the host stops after this frame.
		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			quitRequested = true;
		}

		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);

		public static void LoadLevel (int index)
		{
			Debug.Log ("LoadLevel " + index);
			loadedLevel = index;
		}
	}

	// This machine's core count and memory in MB; a test may set others.
	public static class SystemInfo
	{
		public static int processorCount { get; set; } = Environment.ProcessorCount;
		public static int systemMemorySize { get; set; } = (int) (GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes >> 20);
	}

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds)
		{
		}
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get; private set; }

		public float treeDistance = 5000, detailObjectDistance = 80, heightmapPixelError = 5;

		void OnEnable () => activeTerrain = this;
	}
}
