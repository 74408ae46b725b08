// Stand-in for the engine's cameras and physics (UnityEngine.Camera, Ray, RaycastHit, Physics,
// LayerMask, BoxCollider): perspective and orthographic projection, and rays against box
// colliders. Only the members the game calls, computed for real.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera s_main;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The scene's camera named "Main Camera"; a default one when the scene has none.</summary>
		public static Camera main {
			get {
				if (s_main == null || !s_main.gameObject.m_inScene) {
					s_main = FindObjectsOfType<Camera> ().FirstOrDefault (c => c.gameObject.name == "Main Camera")
					?? new GameObject ("Main Camera").AddComponent<Camera> ();
				}
				return s_main;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's height at depth z.
		float HalfHeight (float z)
		{
			return orthographic ? orthographicSize : z * (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
		}

		/// <summary>Pixels to world; z is the depth in world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float h = HalfHeight (p.z);
			Vector3 local = new Vector3 ((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float h = HalfHeight (local.z);
			return new Vector3 ((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint (new Vector3 (p.x, p.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * new Vector3 (0, 0, 1) : origin - transform.position;
			return new Ray (origin, direction);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	/// <summary>A box of the given size around center, in the object's turned frame.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>The nearest box collider of an active object on the mask's layers within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			float best = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) {
					continue;
				}
				Quaternion inverse = Quaternion.Inverse (box.transform.rotation);
				Vector3 o = inverse * (ray.origin - box.transform.position) - box.center;
				Vector3 d = inverse * ray.direction;
				float near = 0, far = float.MaxValue;
				if (Slab (o.x, d.x, box.size.x / 2, ref near, ref far) && Slab (o.y, d.y, box.size.y / 2, ref near, ref far)
				    && Slab (o.z, d.z, box.size.z / 2, ref near, ref far) && near <= best) {
					best = near;
					hitInfo = new RaycastHit { transform = box.transform };
				}
			}
			return hitInfo.transform != null;
		}

		static bool Slab (float origin, float direction, float half, ref float near, ref float far)
		{
			if (Math.Abs (direction) < 1e-9f) {
				return Math.Abs (origin) <= half;
			}
			float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}
	}
}
