// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		/// <summary>Set by the host's frame loop once Start has run.</summary>
		public bool started { get; set; }

		internal void wake()
		{
			if (awake) return;
			awake = true;
			Scene.send(this, "Awake");
		}

		/// <summary>Wakes a script of a scene the host has just built, as loading a scene does.</summary>
		public void awakeOnLoad()
		{
			wake();
		}

		internal override Component copy()
		{
			MonoBehaviour c = (MonoBehaviour)base.copy();
			c.awake = false;
			c.started = false;
			return c;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Scene.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			return new Coroutine();
		}
	}

	public sealed class Coroutine
	{
	}

	/// <summary>A yield value that holds its coroutine while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
}
