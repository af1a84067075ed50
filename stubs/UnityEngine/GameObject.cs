// Stand-in for UnityEngine.GameObject (Unity's engine can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> prefabBuilder;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}
		internal GameObject(string name, Func<GameObject> builder) {
			this.name = name;
			prefabBuilder = builder;
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || !active || transform == null) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.Activated(this);
			else Engine.Deactivated(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		void Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Serializer.SetDefaults(c);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public T GetComponentInChildren<T>() {
			List<T> all = new List<T>();
			Collect(all, false, true);
			return all.Count > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() {
			List<T> all = new List<T>();
			Collect(all, false, false);
			return all.ToArray();
		}
		internal void Collect<T>(List<T> into, bool includeInactive, bool firstOnly) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T t && !c.destroyed) {
					into.Add(t);
					if (firstOnly) return;
				}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Collect(into, includeInactive, firstOnly);
				if (firstOnly && into.Count > 0) return;
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
