// Stand-in for the game engine: its objects and components, with only what the scripts, the
// example and the tests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Anything the engine keeps. It reads as false when null or destroyed.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal bool kept;

		public static implicit operator bool (Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// Destroys the object; a GameObject takes its components and children with it.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go) {
				GameObject.all.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
				foreach (var child in GameObject.all.Where(g => g.transform.parent == go.transform).ToArray()) Destroy(child);
			}
		}

		public static void DontDestroyOnLoad (Object obj) => obj.kept = true;
	}

	/// <summary>
	/// An object of the scene, holding its components.
	/// </summary>
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		/// <summary>
		/// Adds a component; a MonoBehaviour's Awake runs at once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Calls the method of that name, public or not, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
		}

		public void SendMessageUpwards (string methodName) {
			for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName);
		}

		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag (string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// A script: the engine calls its Awake, Start, Update and LateUpdate, and its messages, by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal object Call (string method, object value = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			var p = m.GetParameters();
			if (p.Length == 0) return m.Invoke(this, null);
			var type = p[0].ParameterType;
			return m.Invoke(this, new[] { type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) });
		}

		/// <summary>
		/// Starts the coroutine of that name; it runs to its first yield at once.
		/// </summary>
		public void StartCoroutine (string methodName, object value = null) => Engine.Start(this, (System.Collections.IEnumerator)Call(methodName, value));
	}
}
