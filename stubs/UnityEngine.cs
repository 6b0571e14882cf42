// Stand-in for the Unity engine, which is not rebuilt: what the scripts and the start call. No rendering, little physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal static List<Component> destroyed = new();
		public static void Destroy (Component component) => destroyed.Add(component);
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		public string tag;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive (bool value) {
			bool was = activeSelf;
			activeSelf = value;
			if (value && !was && activeInHierarchy) Wake(true);
		}

		// Awake once, then OnEnable, here and in active children; a scene load wakes only new scripts.
		internal void Wake (bool enable) {
			foreach (var b in components.OfType<MonoBehaviour>()) {
				if (!b.awoke) b.Call("Awake");
				if (enable || !b.awoke) b.Call("OnEnable");
				b.awoke = true;
			}
			foreach (var t in transform.children) if (t.gameObject.activeSelf) t.gameObject.Wake(enable);
		}

		public void SendMessage (string methodName, object value) {
			// A name with no receiver is silently skipped here; Unity's default logs an error.
			foreach (var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
		}

		public static GameObject Find (string name) => scene.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => scene.Find(g => g.tag == tag && g.activeInHierarchy);
		internal static List<T> Active<T> () => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		/// <summary>
		/// Components on inactive children are included too, unlike Unity, whose default call skips
		/// inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T> () => Tree(gameObject).SelectMany(g => g.components.OfType<T>()).ToArray();
		static IEnumerable<GameObject> Tree (GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g);
	}

	public class Transform : Component {
		internal List<Transform> children = new();
		Vector3 offset;
		public Transform parent;
		public Quaternion rotation;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];

		public Vector3 position {
			get => parent == null ? offset : parent.position + offset;
			set => offset = parent == null ? value : value - parent.position;
		}

		public void SetParent (Transform p) {
			parent = p;
			p.children.Add(this);
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;

		internal void Call (string methodName, params object[] args) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}

		/// <summary>
		/// The delay is ignored and the method runs at once, where Unity calls it after the given
		/// seconds.
		/// </summary>
		public void Invoke (string methodName, float time) => Call(methodName);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion { public float x, y, z, w; }
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class AudioListener : Behaviour { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public void Play () => Console.WriteLine("Sound: " + gameObject.name);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public static class Physics {
		/// <summary>
		/// Only each collider's centre is measured against the radius, and disabled colliders
		/// count; Unity tests the collider's volume and skips disabled ones.
		/// </summary>
		public static Collider[] OverlapSphere (Vector3 position, float radius) => GameObject.Active<Collider>().Where(c => (c.transform.position - position).magnitude <= radius).ToArray();
	}

	public static class Input {
		public static bool mousePressed;
		public static bool GetMouseButtonDown (int button) => button == 0 && mousePressed;
	}

	public static class Time { public static float timeScale = 1; }

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt (string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear();
	}

	public static class Application {
		public static int loadedLevel;
		public static Action<int> sceneBuilder;
		public static void OpenURL (string url) => Console.WriteLine("Open " + url);

		static IEnumerable<MonoBehaviour> Scripts () => GameObject.Active<MonoBehaviour>().Where(b => b.enabled);

		public static void LoadLevel (int index) {
			GameObject.scene.Clear();
			loadedLevel = index;
			sceneBuilder(index);
			foreach (var g in GameObject.scene) if (g.transform.parent == null && g.activeSelf) g.Wake(false);
		}

		// Start to new scripts, FixedUpdate, a Rigidbody2D step, Update; then Destroy takes effect.
		public static void Frame () {
			// Time.timeScale is never consulted; in Unity a scale of 0 stops FixedUpdate and
			// physics.
			foreach (var b in Scripts()) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (var b in Scripts()) b.Call("FixedUpdate");
			// Velocity moves the body one 0.02-second step, but gravityScale is never applied,
			// unlike Unity's 2D physics.
			foreach (var r in GameObject.Active<Rigidbody2D>()) r.transform.position += new Vector3(r.velocity.x / 50, r.velocity.y / 50, 0);
			foreach (var b in Scripts()) b.Call("Update");
			Input.mousePressed = false;
			foreach (var c in Object.destroyed) c.gameObject.components.Remove(c);
			Object.destroyed.Clear();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Text : Behaviour { public string text; }
}
