// Stand-in for the Unity engine: only the members that the game's scripts and its start call.
// It does no rendering, physics or audio: texts and sounds are printed to standard output,
// triggers are overlapping boxes, and Engine runs the frames of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only the components are copied, not child objects as in Unity, and the copy is not added
		/// to Engine.scene, so it runs only once parented under a scene object; Unity puts it in
		/// the active scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			foreach (Component component in source.components) {
				copy.components.Add(component.CopyTo(copy));
			}
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only GameObjects are queued; Unity's Destroy also removes a Component passed to it.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				Engine.destroyed.Add(gameObject);
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unity sends Awake when a component is added; this stub never sends Awake.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable {
		Vector3 local;
		Transform above;
		List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		/// <summary>
		/// Only offsets add up: unlike Unity, a parent's scale and rotation do not change a child's
		/// world position.
		/// </summary>
		public Vector3 position {
			get { return above == null ? local : Move(above.position, local, 1); }
			set { local = above == null ? value : Move(value, above.position, -1); }
		}

		public Transform parent {
			get { return above; }
			set {
				Vector3 world = position;
				above?.children.Remove(this);
				above = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}

		static Vector3 Move(Vector3 a, Vector3 b, float sign) {
			return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Collider : Component {
	}

	public class Renderer : Component {
		Material assigned, instance;

		public Material material {
			get {
				if (instance == null) {
					instance = new Material { name = assigned.name + " (Instance)" };
				}
				return instance;
			}
			set {
				assigned = value;
				instance = null;
			}
		}
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	public class GUIText : Behaviour {
		string shown;

		public string text {
			get { return shown; }
			set {
				if (value != shown) {
					Console.WriteLine(value);
				}
				shown = value;
			}
		}
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Input {
		internal static string[] keys;

		public static bool GetKey(string name) {
			return keys.Contains(name);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Kept in the working folder, a file "PlayerPrefs.<key>" each.
	public static class PlayerPrefs {
		public static int GetInt(string key) {
			return File.Exists("PlayerPrefs." + key) ? int.Parse(File.ReadAllText("PlayerPrefs." + key)) : 0;
		}

		public static void SetInt(string key, int value) {
			File.WriteAllText("PlayerPrefs." + key, "" + value);
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.next = name;
		}
	}

	// The host's part: the levels by name, the root objects of the scene, and one frame a call.
	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string next;
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(string name) {
			scene.Clear();
			destroyed.Clear();
			touching.Clear();
			Time.timeSinceLevelLoad = 0;
			levels[name]();
		}

		public static void Frame(float length, params string[] keys) {
			Input.keys = keys;
			Time.deltaTime = length;
			Time.timeSinceLevelLoad += length;
			List<GameObject> objects = new List<GameObject>();
			scene.ForEach(root => Collect(root.transform, objects));
			List<MonoBehaviour> behaviours = objects.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.enabled).ToList();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (started.Add(behaviour)) {
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Send(behaviour, "Update");
			}
			List<Collider> colliders = objects.Select(obj => obj.GetComponent<Collider>()).Where(collider => collider != null).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (Overlap(colliders[i].transform, colliders[j].transform)) {
						string message = touching.Contains((colliders[i], colliders[j])) ? "OnTriggerStay" : "OnTriggerEnter";
						now.Add((colliders[i], colliders[j]));
						Trigger(colliders[i], colliders[j], message);
						Trigger(colliders[j], colliders[i], message);
					}
				}
			}
			touching = now;
			foreach (GameObject gone in destroyed) {
				gone.transform.parent = null;
				scene.Remove(gone);
			}
			destroyed.Clear();
			if (next != null) {
				string level = next;
				next = null;
				Load(level);
			}
		}

		static void Collect(Transform transform, List<GameObject> objects) {
			objects.Add(transform.gameObject);
			foreach (Transform child in transform) {
				Collect(child, objects);
			}
		}

		static bool Overlap(Transform a, Transform b) {
			Vector3 p = a.position, q = b.position, s = a.localScale, t = b.localScale;
			return Math.Abs(p.x - q.x) * 2 < s.x + t.x && Math.Abs(p.y - q.y) * 2 < s.y + t.y && Math.Abs(p.z - q.z) * 2 < s.z + t.z;
		}

		static void Trigger(Collider self, Collider other, string message) {
			foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>()) {
				Send(behaviour, message, other);
			}
		}

		static void Send(MonoBehaviour behaviour, string message, params object[] args) {
			// Only non-public methods are found, so a public Start, Update or trigger method is
			// never called here, unlike Unity, which calls either.
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}
}
