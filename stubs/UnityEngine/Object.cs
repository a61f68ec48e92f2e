// Stand-in for the Unity engine, not the engine: the object model (objects, game objects, components,
// transforms) with only the members that the game's scripts and the example call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Base of every engine object. As in Unity, a destroyed object compares equal to null.
	/// </summary>
	public class Object {

		static int lastId;

		int id = ++lastId;

		internal bool destroyed;

		public string name;

		public int GetInstanceID() {
			return id;
		}

		internal virtual bool Alive => !destroyed;

		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || !a.Alive;
			bool bGone = b is null || !b.Alive;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return id;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, null);
		}

		/// <summary>
		/// Clones the whole GameObject of the original, with a copy of each of its components, into the
		/// scene, and returns the clone's counterpart of the original.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.components.Clear();
			foreach (Component c in source.components) {
				Component clone = (Component)c.MemberwiseClone();
				clone.id = ++lastId;
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			copy.transform.Cloned(parent);
			if (original is GameObject) {
				return copy as T;
			}
			return copy.components[source.components.IndexOf(original as Component)] as T;
		}

		/// <summary>
		/// The live components of type T on the active objects of the scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return EngineLoop.Live().SelectMany(g => g.components.OfType<T>()).Where(c => c != null).ToArray();
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		/// <summary>
		/// Destroys the object at the end of the first frame by which the given seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t) {
			EngineLoop.destroys.Add((obj, Time.now + t));
		}
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public int layer;

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public Transform transform => (Transform)components[0];

		/// <summary>
		/// Creates an object in the loaded scene.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		/// <summary>
		/// Stand-in only, in place of a prefab asset: an object kept out of the scene, neither updated
		/// nor found, whose Instantiate clones join the scene.
		/// </summary>
		public static GameObject CreatePrefab(string name) {
			GameObject prefab = new GameObject(name);
			EngineLoop.objects.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// Adds a component; a Transform subclass such as RectTransform takes the place of the object's
		/// transform.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			if (c is Transform replacement && components.Count > 0) {
				replacement.position = transform.position;
				replacement.parent = transform.parent;
				transform.parent = null;
				components[0] = c;
			} else {
				components.Add(c);
			}
			return c;
		}

		/// <summary>
		/// The first live component that is a T, subclasses included.
		/// </summary>
		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found && c.Alive) {
					return found;
				}
			}
			return default;
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return EngineLoop.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return EngineLoop.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		internal bool awoken, started;

		internal override bool Alive => !destroyed && !gameObject.destroyed;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	/// <summary>
	/// Receives Awake, Start, Update, LateUpdate and OnTriggerEnter2D from the EngineLoop, public or private.
	/// </summary>
	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// Position, rotation and scale are kept as they are set: no hierarchy maths.
	/// </summary>
	public class Transform : Component {

		public Vector3 position;

		public Quaternion rotation;

		public Vector3 localScale = new Vector3(1, 1, 1);

		Transform parentTransform;

		List<Transform> children = new List<Transform>();

		/// <summary>
		/// The object's facing: world up turned by the rotation about z.
		/// </summary>
		public Vector3 up => new Vector3(-Mathf.Sin(rotation.angle * Mathf.Deg2Rad), Mathf.Cos(rotation.angle * Mathf.Deg2Rad), 0);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// The live child with the given name, or null.
		/// </summary>
		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.Alive && c.gameObject.name == name);
		}

		internal void Cloned(Transform newParent) {
			parentTransform = null;
			children = new List<Transform>();
			parent = newParent;
		}
	}

	/// <summary>
	/// The rect is the sizeDelta centred on the pivot: no anchor maths.
	/// </summary>
	public class RectTransform : Transform {

		public Vector2 sizeDelta;

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
