// Stand-in for the Unity 4 engine (not Unity): rigid bodies, colliders and ray casts. There is no
// collision solver: contacts and triggers come from the host (Host.Trigger, Host.Collide).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public RigidbodyInterpolation interpolation;
		Vector3 dv, dw;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: dv += force / mass * Host.FixedStep; break;
				case ForceMode.Acceleration: dv += force * Host.FixedStep; break;
				case ForceMode.Impulse: dv += force / mass; break;
				default: dv += force; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		// The force is given in the body's own space.
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddRelativeTorque(float x, float y, float z)
		{
			Vector3 i = inertiaTensor;
			Vector3 a = new Vector3(i.x != 0 ? x / i.x : 0, i.y != 0 ? y / i.y : 0, i.z != 0 ? z / i.z : 0);
			dw += transform.rotation * a * Host.FixedStep;
		}

		// Nothing beyond radius; weaker with distance; the point is lowered by upwardsModifier to
		// find the push's direction.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
		{
			Vector3 pos = transform.position;
			float dist = Vector3.Distance(pos, explosionPosition);
			// With explosionRadius 0 any body not at the blast point returns here and gets no
			// push; Unity instead applies the full force at any distance when the radius is 0.
			if (dist > explosionRadius) return;
			Vector3 dir = (pos - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			float falloff = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			AddForce(dir * explosionForce * falloff);
		}

		internal void Step(float dt, bool resting)
		{
			velocity += dv;
			dv = Vector3.zero;
			if (useGravity) velocity.y -= 9.81f * dt;
			velocity *= Math.Max(0, 1 - drag * dt);
			if (resting && velocity.y < 0) velocity.y = 0;
			transform.position += velocity * dt;
			angularVelocity += dw;
			dw = Vector3.zero;
			angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
			float w = angularVelocity.magnitude;
			if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
		// Axis-aligned, from the transform's position and scale.
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.position, new Vector3(d, d, d));
			}
		}
	}

	/// <summary>
	/// Empty here: none of Unity's wheel members (steerAngle, motorTorque, radius, GetGroundHit)
	/// exist, and its bounds are the base Collider's position-and-scale box.
	/// </summary>
	public sealed class WheelCollider : Collider { }

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Host.Scene.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider) yield return (Collider)c;
		}

		// The nearest collider whose bounds the ray enters within maxDistance; a collider that holds
		// the origin is not seen, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t;
				if (Enter(origin, d, b, out t) && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo.distance = t;
					hitInfo.point = origin + d * t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Enter(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
			Vector3 lo = b.min, hi = b.max;
			float[] ll = { lo.x, lo.y, lo.z }, hh = { hi.x, hi.y, hi.z };
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1E-9f)
				{
					if (oo[i] < ll[i] || oo[i] > hh[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (ll[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			t = tmin;
			return tmin <= tmax;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Vector3 lo = c.bounds.min, hi = c.bounds.max;
				Vector3 p = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				if (Vector3.Distance(p, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
