/*
 * Copies physics setup from one object hierarchy onto another by matching transforms by name. At
 * Start, each collider type, then each Rigidbody, then each CharacterJoint found under
 * objectToCopyFrom is recreated on every transform under objectToCopyTo that has the same name,
 * with its shape, mass or joint limits copied. Each copy method gathers its source components and
 * the full target Transform list, root included, and compares every pair, so the cost grows with
 * sources times targets. Joints add a third pass to find the connected body.
 */
using UnityEngine;

public class RagdollCopier : MonoBehaviour {

	public GameObject objectToCopyTo;
	public GameObject objectToCopyFrom;
	
	/// <summary>
	/// AttachJoints fills connectedBody by looking up a Rigidbody with GetComponent on the target,
	/// so the bodies must already be added before it runs.
	/// </summary>
	void Start () {
		
		AttachBoxColliders();
		AttachCapsuleColliders();
		AttachSphereColliders();
		AttachRigidBodies();
		AttachJoints();
		
	}
	
	private void AttachJoints()
	{
		CharacterJoint[] sourceJoints = objectToCopyFrom.GetComponentsInChildren<CharacterJoint>();
		Transform[] targetTransforms = objectToCopyTo.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i<sourceJoints.Length; i++)
		{
			for(int j=0; j<targetTransforms.Length; j++)
			{
				if(targetTransforms[j].name == sourceJoints[i].transform.name)
				{
					CharacterJoint sourceJoint = sourceJoints[i];
					Transform targetTransform = targetTransforms[j];
					CharacterJoint targetJoint = targetTransform.gameObject.AddComponent<CharacterJoint>();
					
					Rigidbody connectedBody = null;
					for(int k=0;k<targetTransforms.Length; k++)
					{
						// There is no break, so when several target transforms share the connected
						// body's name, the last one in hierarchy order supplies the Rigidbody. If
						// none matches, connectedBody stays null.
						if(targetTransforms[k].name == sourceJoint.connectedBody.name)
						{
							connectedBody = targetTransforms[k].GetComponent<Rigidbody>();
						}
					}
					
					targetJoint.connectedBody = connectedBody;
					targetJoint.anchor = sourceJoint.anchor;
					targetJoint.axis = sourceJoint.axis;
					targetJoint.swingAxis = sourceJoint.swingAxis;
					targetJoint.lowTwistLimit = sourceJoint.lowTwistLimit;
					targetJoint.highTwistLimit = sourceJoint.highTwistLimit;
					targetJoint.swing1Limit = sourceJoint.swing1Limit;
					targetJoint.swing2Limit = sourceJoint.swing2Limit;					
				}
			}
		}
	}
	
	private void AttachCapsuleColliders()
	{
		CapsuleCollider[] sourceColliders = objectToCopyFrom.GetComponentsInChildren<CapsuleCollider>();
		Transform[] targetTransforms = objectToCopyTo.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i<sourceColliders.Length; i++)
		{
			for(int j=0; j<targetTransforms.Length; j++)
			{
				// Matching uses the name alone, not the path, so two same-named bones in the
				// target each get their own copy of the source collider.
				if(targetTransforms[j].name == sourceColliders[i].transform.name)
				{
					CapsuleCollider sourceCollider = sourceColliders[i];
					Transform targetTransform = targetTransforms[j];
					CapsuleCollider targetCollider = targetTransform.gameObject.AddComponent<CapsuleCollider>();
					targetCollider.center = sourceCollider.center;
					targetCollider.height = sourceCollider.height;
					targetCollider.radius = sourceCollider.radius;
					// direction is Unity's capsule axis index: 0 for X, 1 for Y, 2 for Z.
					targetCollider.direction = sourceCollider.direction;
				}
			}
		}
	}
	
	private void AttachSphereColliders()
	{
		SphereCollider[] sourceColliders = objectToCopyFrom.GetComponentsInChildren<SphereCollider>();
		Transform[] targetTransforms = objectToCopyTo.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i<sourceColliders.Length; i++)
		{
			for(int j=0; j<targetTransforms.Length; j++)
			{
				if(targetTransforms[j].name == sourceColliders[i].transform.name)
				{
					SphereCollider sourceCollider = sourceColliders[i];
					Transform targetTransform = targetTransforms[j];
					SphereCollider targetCollider = targetTransform.gameObject.AddComponent<SphereCollider>();
					targetCollider.center = sourceCollider.center;
					targetCollider.radius = sourceCollider.radius;					
				}
			}
		}
	}
	
	
	
	private void AttachBoxColliders()
	{
		BoxCollider[] sourceColliders = objectToCopyFrom.GetComponentsInChildren<BoxCollider>();
		Transform[] targetTransforms = objectToCopyTo.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i<sourceColliders.Length; i++)
		{
			for(int j=0; j<targetTransforms.Length; j++)
			{
				if(targetTransforms[j].name == sourceColliders[i].transform.name)
				{
					BoxCollider sourceCollider = sourceColliders[i];
					Transform targetTransform = targetTransforms[j];
					BoxCollider targetCollider = targetTransform.gameObject.AddComponent<BoxCollider>();
					targetCollider.center = sourceCollider.center;
					targetCollider.size = sourceCollider.size;					
				}
			}
		}		
	}
	
	private void AttachRigidBodies ()
	{
		Rigidbody[] sourceRigidbodies = objectToCopyFrom.GetComponentsInChildren<Rigidbody>();
		Transform[] targetTransforms = objectToCopyTo.gameObject.GetComponentsInChildren<Transform>();
		
		for(int i= 0; i<sourceRigidbodies.Length; i++)
		{
			for(int j=0; j<targetTransforms.Length; j++)
			{
				if(targetTransforms[j].name == sourceRigidbodies[i].transform.name)
				{
					Rigidbody sourceRigidBody = sourceRigidbodies[i];
					Transform targetTransform = targetTransforms[j];
					Rigidbody targetRigidBody = targetTransform.gameObject.AddComponent<Rigidbody>();
					// Only mass is copied; drag, constraints and the other Rigidbody settings keep
					// their defaults on the target.
					targetRigidBody.mass = sourceRigidBody.mass;
				}
			}
		}
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
