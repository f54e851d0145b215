// Stand-in for the Unity engine: camera projection, touches, ray casts and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Scene.objects.Where(o => o && o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		private float focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		/// <summary>Pixels from the bottom left, and z the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = local.z > 1e-4f ? local.z : 1e-4f;
			return new Vector3(Screen.width / 2f + local.x * focal / depth, Screen.height / 2f + local.y * focal / depth, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the host.</summary>
		public static readonly List<Touch> current = new List<Touch>();

		public static int touchCount { get { return current.Count; } }

		public static Touch GetTouch(int index)
		{
			return current[index];
		}
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest box collider the ray enters; one the ray starts inside is passed through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider box in colliders())
			{
				if (box.enter(ray, out float distance) && distance < best)
				{
					best = distance;
					hitInfo = new RaycastHit { collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		internal static IEnumerable<BoxCollider> colliders()
		{
			return Scene.objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
		}
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject { get; internal set; }
	}

	/// <summary>Moves without being stopped; each collider it runs into is reported to the object's scripts.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			Vector3 p = transform.position;
			foreach (BoxCollider box in Physics.colliders())
			{
				if (box.gameObject == gameObject || !box.touches(p, radius, height)) continue;
				var hit = new ControllerColliderHit { gameObject = box.gameObject };
				gameObject.SendMessage("OnControllerColliderHit", hit);
			}
		}
	}
}
