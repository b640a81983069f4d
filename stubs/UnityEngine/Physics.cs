// A plain stand-in for the Unity engine: physics is blank. Bodies, colliders and joints keep
// the values set; nothing moves or collides.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public int solverIterationCount { get; set; } = 6;
		public Vector3 centerOfMass { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddForce(float x, float y, float z) { }
		public void AddRelativeForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { }
		public void MovePosition(Vector3 aPosition) { position = aPosition; }
		public void MoveRotation(Quaternion aRotation) { rotation = aRotation; }
		public void Sleep() { }
		public void WakeUp() { }
		public bool IsSleeping() { return false; }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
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

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get { return true; } }
		public Vector3 velocity { get; private set; }
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += speed * Time.deltaTime;
			return true;
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct SoftJointLimit
	{
		public float limit { get; set; }
		public float spring { get; set; }
		public float damper { get; set; }
		public float bounciness { get; set; }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 anchor { get; set; }
		public float breakForce { get; set; } = float.PositiveInfinity;
		public float breakTorque { get; set; } = float.PositiveInfinity;
	}

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis { get; set; } = Vector3.up;
		public SoftJointLimit lowTwistLimit { get; set; }
		public SoftJointLimit highTwistLimit { get; set; }
		public SoftJointLimit swing1Limit { get; set; }
		public SoftJointLimit swing2Limit { get; set; }
	}

	public class HingeJoint : Joint { }
	public class FixedJoint : Joint { }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector3 relativeVelocity { get; set; }
	}
}
