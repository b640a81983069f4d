// A plain stand-in for the Unity engine: physics is blank. Bodies, colliders and joints keep
// the values set; nothing moves or collides.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;
		/// <summary>
		/// The body is empty, so the force is dropped. Unity instead applies it to the body in the
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
	}

	public struct SoftJointLimit
	{
		public float limit { get; set; }
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 swingAxis { get; set; } = Vector3.up;
		public SoftJointLimit lowTwistLimit { get; set; }
		public SoftJointLimit highTwistLimit { get; set; }
		public SoftJointLimit swing1Limit { get; set; }
		public SoftJointLimit swing2Limit { get; set; }
	}
}
