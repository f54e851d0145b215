// Stand-in for the Unity engine: GameObject, its components and the scene look-ups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps its components in a list with the Transform first and joins Scene.objects unless built
	/// as an asset, so every look-up scans that list.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform ownTransform;
		private bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return ownTransform; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		/// <summary>With the components added; RectTransform among them takes the place of the Transform.</summary>
		public GameObject(string name, params Type[] components) : this(name, true, System.Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : null)
		{
			foreach (Type t in components)
			{
				if (t != typeof(RectTransform)) AddComponent(t);
			}
		}

		/// <summary>An asset (a loaded prefab) is kept out of the scene.</summary>
		internal GameObject(string name, bool inScene, Transform transformToUse = null)
		{
			this.name = name;
			ownTransform = transformToUse ?? new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			if (inScene) Scene.objects.Add(this);
		}

		internal bool inScene { get { return Scene.objects.Contains(this); } }

		public static GameObject Find(string name)
		{
			// Matches whole names only, while Unity's Find also takes a slash-separated path
			// through the hierarchy.
			return Scene.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, while Unity throws.
			return Scene.objects.Where(o => o && o.activeInHierarchy && o.tag == tag).ToArray();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			// Inactive objects are searched too, unlike Unity, which returns a component only from
			// an active object.
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// The engine wakes a script as soon as it is added to an active object of the scene.
			if (c is MonoBehaviour mb && !Scene.loading && inScene && activeInHierarchy) mb.wake();
			return c;
		}

		public void SetActive(bool value)
		{
			// Only the flag changes, while Unity also calls OnEnable or OnDisable on the scripts.
			active = value;
		}

		/// <summary>Calls the named method on every script of this object, as the engine's SendMessage.</summary>
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			// No error comes when no script has the method, while Unity's default logs one.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour) Scene.send(c, methodName, value);
			}
		}

		internal IEnumerable<GameObject> tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject g in child.gameObject.tree()) yield return g;
			}
		}

		internal void destroyTree()
		{
			foreach (GameObject g in tree().ToList())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				Scene.objects.Remove(g);
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}

		/// <summary>Copies the tree with its components; references inside the tree point at the copies.</summary>
		internal GameObject cloneTree(Transform parent)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = copyTree(parent, map);
			foreach (Component c in copy.tree().SelectMany(g => g.components).ToList())
			{
				if (c is Transform) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
					}
				}
			}
			foreach (MonoBehaviour mb in copy.tree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (mb.gameObject.activeInHierarchy) mb.wake();
			}
			return copy;
		}

		private GameObject copyTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name, true, transform.copyLocal());
			copy.tag = tag;
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			if (parent != null) copy.transform.setParentKeepLocal(parent);
			foreach (Transform child in transform.children)
			{
				child.gameObject.copyTree(copy.transform, map);
			}
			return copy;
		}
	}
}
