// Stand-in for the Unity engine's physics: axis-aligned box colliders, rigidbodies without gravity
// (the city is flat), raycasts and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's ForceMode also has Impulse and Acceleration; this stub has only these two.
	/// </summary>
	public enum ForceMode
	{
		Force = 0,
		VelocityChange = 2
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	/// <summary>
	/// A box around the object's position, not turned with it.
	/// </summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;

		/// <summary>
		/// The velocity changes at once here, whereas Unity applies the force during the next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.VelocityChange ? force : force / mass * Time.fixedDeltaTime;
		}
	}

	public static class Physics
	{
		private const int DefaultRaycastLayers = ~(1 << 2);
		private static HashSet<(BoxCollider, BoxCollider)> _contacts = new HashSet<(BoxCollider, BoxCollider)>();

		/// <summary>
		/// The nearest hit; a collider that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			var nearest = float.MaxValue;
			foreach (var collider in Engine.Active<BoxCollider>().Where(collider => ((1 << collider.gameObject.layer) & layerMask) != 0))
			{
				Vector3 min = collider.min, max = collider.max;
				if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) continue;
				float near = 0f, far = maxDistance;
				if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
					&& Slab(origin.z, direction.z, min.z, max.z, ref near, ref far) && near < nearest)
				{
					nearest = near;
				}
			}
			if (nearest == float.MaxValue) return false;
			hitInfo.distance = nearest;
			hitInfo.point = origin + direction * nearest;
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Raycast(origin, direction, out _, maxDistance, layerMask);
		}

		/// <summary>
		/// Moves the bodies, then answers each overlap: two bodies swap velocities, a body against a
		/// static collider stops, and both step back out. A touch sends OnCollisionEnter once.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			Engine.Active<Rigidbody>().ForEach(body => body.transform.position += body.velocity * deltaTime);
			var colliders = Engine.Active<BoxCollider>();
			var contacts = new HashSet<(BoxCollider, BoxCollider)>();
			for (var i = 0; i < colliders.Count; i++)
			{
				for (var j = i + 1; j < colliders.Count; j++)
				{
					BoxCollider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
					var overlap = Vector3.Min(a.max - b.min, b.max - a.min);
					if (bodyA == null && bodyB == null || Mathf.Min(overlap.x, Mathf.Min(overlap.y, overlap.z)) < -0.01f) continue;
					contacts.Add((a, b));
					var relativeVelocity = (bodyA?.velocity ?? Vector3.zero) - (bodyB?.velocity ?? Vector3.zero);
					// Overlaps are pushed apart along x or z only, never y, and mass plays no
					// part, unlike Unity's solver.
					if (overlap.x > 0f && overlap.y > 0f && overlap.z > 0f)
					{
						Vector3 centreA = a.min + a.max, centreB = b.min + b.max;
						var push = overlap.x < overlap.z
							? new Vector3(centreA.x < centreB.x ? -overlap.x : overlap.x, 0f, 0f)
							: new Vector3(0f, 0f, centreA.z < centreB.z ? -overlap.z : overlap.z);
						if (bodyA != null && bodyB != null)
						{
							a.transform.position += push * 0.5f;
							b.transform.position -= push * 0.5f;
							(bodyA.velocity, bodyB.velocity) = (bodyB.velocity, bodyA.velocity);
						}
						else if (bodyA != null)
						{
							a.transform.position += push;
							bodyA.velocity = Vector3.zero;
						}
						else
						{
							b.transform.position -= push;
							bodyB.velocity = Vector3.zero;
						}
					}
					// Only OnCollisionEnter is sent here. Unity also sends OnCollisionStay while
					// contact lasts and OnCollisionExit when it ends.
					if (_contacts.Contains((a, b))) continue;
					Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = relativeVelocity });
					Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = -relativeVelocity });
				}
			}
			_contacts = contacts;
		}

		private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs(direction) < 1e-6f) return origin >= min && origin <= max;
			float enter = (min - origin) / direction, exit = (max - origin) / direction;
			near = Mathf.Max(near, Mathf.Min(enter, exit));
			far = Mathf.Min(far, Mathf.Max(enter, exit));
			return near <= far;
		}
	}
}
