// Stand-in for the game engine: the value types and the built-in components that the scripts use.
// There is no physics, renderer or sound device: each component holds its state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			var distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0) return target;
			var k = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
		}
	}

	public record struct Quaternion (float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>
		/// Rotation by z, then x, then y degrees.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			double h = Math.PI / 360;
			double cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h), cz = Math.Cos(z * h), sz = Math.Sin(z * h);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	/// <summary>
	/// A contact, as the object hit by it sees the other one.
	/// </summary>
	public class Collision {
		public Collision (Collider other) => collider = other;
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public class Camera : Behaviour {
	}

	public class TextMesh : Component {
		public string text;
	}

	public struct RaycastHit {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Keeps each clip it is asked to play in played.
	/// </summary>
	public class AudioSource : Behaviour {
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot (AudioClip clip) => played.Add(clip);
	}
}
