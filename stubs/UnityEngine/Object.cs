// Stand-in for the Unity engine: UnityEngine.Object, with Unity's null for destroyed objects.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Removes the object at the end of the frame, as the engine does.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Scene.toDestroy.Add(obj);
		}

		/// <summary>Clones a GameObject with its whole tree and components.</summary>
		public static Object Instantiate(Object original)
		{
			return ((GameObject)original).cloneTree(null);
		}

		public static implicit operator bool(Object exists)
		{
			return !(exists is null) && !exists.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && !this);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}
	}
}
