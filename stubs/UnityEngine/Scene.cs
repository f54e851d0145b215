// Stand-in for the Unity engine: the loaded scene's objects and the engine state that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		/// <summary>Every object of the loaded scene, children too, in creation order.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		/// <summary>Running coroutines with the behaviour that started them.</summary>
		public static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		public static int loadedLevel;
		/// <summary>The scene asked for by Application.LoadLevel, loaded after the frame; -1 for none.</summary>
		public static int pendingLevel = -1;
		public static bool quitRequested;
		/// <summary>While the host builds a scene, added scripts wait to be woken together.</summary>
		public static bool loading;
		/// <summary>Exceptions thrown by scripts, logged and kept.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Drops the current scene's objects, as a scene change does.</summary>
		public static void clear()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			GUI.drawn.Clear();
		}

		/// <summary>Ends the frame: what Destroy asked for goes now.</summary>
		public static void destroyPending()
		{
			foreach (Object o in toDestroy)
			{
				if (o is GameObject g) g.destroyTree();
				else if (o is Component c && c.gameObject != null)
				{
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			toDestroy.Clear();
		}

		/// <summary>Calls a script's method by name, private ones too, as the engine's messages do.</summary>
		public static bool send(Component target, string method, object value = null)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length > 1) continue;
					try
					{
						m.Invoke(target, p.Length == 0 ? null : new[] { value });
					}
					catch (TargetInvocationException e)
					{
						// As the engine does, a script's exception is logged and the frame goes on.
						errors.Add(e.InnerException);
						Debug.LogError(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}
	}
}
