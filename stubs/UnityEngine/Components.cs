// Stand-in for Unity's engine (not Unity): the built-in components that the scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Moved by its velocity in the fixed step unless kinematic; forces change the velocity.</summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;

		static Vector3 Change(Vector3 f, ForceMode mode, float mass)
		{
			switch (mode) {
				case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode, mass); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode, mass); }
	}

	/// <summary>A box in the object's space: a unit cube unless a BoxCollider says otherwise.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 localCenter { get { return Vector3.zero; } }
		internal virtual Vector3 localSize { get { return Vector3.one; } }
		public Bounds bounds { get { return WorldBox(transform, localCenter, localSize); } }
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody; return null; }
		}

		/// <summary>The world-aligned box around a local box's eight corners.</summary>
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			var corners = Enumerable.Range(0, 8).Select(i => t.TransformPoint(center + Vector3.Scale(size / 2,
				new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)))).ToList();
			Vector3 min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z));
			Vector3 max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z));
			return new Bounds((min + max) / 2, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override Vector3 localCenter { get { return center; } }
		internal override Vector3 localSize { get { return size; } }
	}

	public class MeshCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	/// <summary>Draws nothing; a unit cube for its bounds.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds { get { return Collider.WorldBox(transform, Vector3.zero, Vector3.one); } }
	}

	public class MeshRenderer : Renderer { }

	/// <summary>Plays nothing: a clip counts as playing for a second of real time, or until Stop when it loops.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1, time;
		public bool loop;
		bool playing;
		double startedAt;

		public bool isPlaying { get { return playing && (loop || Time.realtimeSinceStartup - startedAt < 1); } }
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
	}

	/// <summary>Renders nothing; converts between the viewport (0..1 from the lower left, z the distance)
	/// and the world, in perspective or orthographic projection.</summary>
	public class Camera : Behaviour
	{
		public float depth, fieldOfView = 60, nearClipPlane = 0.3f, orthographicSize = 5;
		public bool orthographic;

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras {
			get { return Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
		}
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * pixelWidth / pixelHeight;
			return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z), w = h * pixelWidth / pixelHeight;
			return new Vector3(local.x / w / 2 + 0.5f, local.y / h / 2 + 0.5f, local.z);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
