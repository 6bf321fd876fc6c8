// Plain stand-in of the Unity engine, which cannot run here: the object model and the scene, with
// only the members that Bacon calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string name_;

		public virtual string name {
			get { return name_; }
			set { name_ = value; }
		}

		/// <summary>
		/// A destroyed object counts as null, as in Unity.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return !(obj is null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static void Destroy(Object obj) {
			if (obj) obj.Kill();
		}

		internal virtual void Kill() {
			destroyed = true;
		}

		/// <summary>
		/// Copies a GameObject with its components into the scene; each renderer gets its own
		/// material.
		/// </summary>
		public static Object Instantiate(Object original) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var component in source.components) {
				if (component is Transform) continue;
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Renderer renderer) renderer.material = renderer.material.Copy();
				copy.components.Add(clone);
			}
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = (GameObject)Instantiate(original);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// The live objects of the scene, in creation order.
		/// </summary>
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public int layer { get; set; }
		public string tag { get; set; }
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) {
		}

		/// <summary>
		/// Objects loaded by Resources stay out of the scene.
		/// </summary>
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			if (inScene) scene.Add(this);
		}

		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }

		/// <summary>
		/// Calls the new component's Awake, as Unity does.
		/// </summary>
		public Component AddComponent(Type componentType) {
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				MonoBehaviour.live.Add(behaviour);
				behaviour.Call("Awake");
			}
			return component;
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public static GameObject Find(string name) {
			return scene.Find(go => go.name == name);
		}

		/// <summary>
		/// Destroys the components and the children too.
		/// </summary>
		internal override void Kill() {
			destroyed = true;
			scene.Remove(this);
			foreach (var component in components) component.destroyed = true;
			foreach (var child in transform.children) child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Every behaviour added to an object, in creation order, for Engine.Step.
		/// </summary>
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		/// <summary>
		/// Calls the parameterless method of that name where the script declares one.
		/// </summary>
		internal void Call(string methodName) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// Position and scale follow the parent chain; rotation is kept but not applied.
	/// </summary>
	public class Transform : Component {
		private Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get; set; }

		/// <summary>
		/// Setting the parent keeps the local values.
		/// </summary>
		public Transform parent {
			get { return parent_; }
			set {
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get {
				if (parent_ is null) return localPosition;
				Vector3 origin = parent_.position, scale = parent_.lossyScale;
				return new Vector3(origin.x + scale.x * localPosition.x, origin.y + scale.y * localPosition.y, origin.z + scale.z * localPosition.z);
			}
		}

		public Vector3 lossyScale {
			get {
				if (parent_ is null) return localScale;
				Vector3 scale = parent_.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}
	}

	/// <summary>
	/// Stand-in only: plays one frame of the host's loop.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Sets Time.deltaTime, then calls Start once and then Update on each live behaviour, in
		/// creation order; behaviours created during the frame wait for the next one.
		/// </summary>
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			foreach (var behaviour in MonoBehaviour.live.ToArray()) {
				if (behaviour && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
				if (behaviour) behaviour.Call("Update");
			}
			MonoBehaviour.live.RemoveAll(behaviour => !behaviour);
		}
	}
}
