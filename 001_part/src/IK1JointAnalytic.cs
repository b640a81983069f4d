using UnityEngine;

// IK1JointAnalytic: the solver XArmPuppet and TestIK use, written here beside IKSimple.
// A chain with one middle joint (root, elbow, end) solved in one pass with the law of cosines,
// so the end bone reaches any target within the chain's reach.

/// <summary>
/// bones[0] is the root (upper arm), bones[1] the only bending joint (forearm) and the last bone the
/// end effector; bones between the middle joint and the end keep their pose. The elbow bends in
/// the plane of the chain and the target, on the side it is already bent towards. A target out of
/// reach leaves the chain stretched (or folded) as far as it goes, pointing at the target.
/// </summary>
public class IK1JointAnalytic : IKSolver {
	
	public override void Solve (Transform[] bones, Vector3 target)
	{
		Transform root = bones[0];
		Transform joint = bones[1];
		Transform endEffector = bones[bones.Length-1];
		
		Vector3 rootPos = root.position;
		Vector3 upper = joint.position - rootPos;
		Vector3 lower = endEffector.position - joint.position;
		
		float upperLength = upper.magnitude;
		float lowerLength = lower.magnitude;
		
		Vector3 toTarget = target - rootPos;
		float targetDist = toTarget.magnitude;
		
		// Nothing to aim at when the target sits on the root or the chain has no length.
		if(targetDist < positionAccuracy || upperLength < positionAccuracy || lowerLength < positionAccuracy)
		{
			return;
		}
		
		Vector3 targetDir = toTarget / targetDist;
		
		// The distance the chain can cover runs from |upper - lower| (folded) to upper + lower
		// (straight).
		float reach = Mathf.Clamp(targetDist, Mathf.Abs(upperLength - lowerLength), upperLength + lowerLength);
		
		// Bend direction: the elbow's offset from the root-target line, so the chain bends in the
		// plane of the chain and the target.
		Vector3 bendDir = upper - targetDir * Vector3.Dot(upper, targetDir);
		if(bendDir.magnitude < positionAccuracy)
		{
			// Elbow on the line to the target: keep the plane the chain bends in now.
			bendDir = Vector3.Cross(Vector3.Cross(upper, lower), targetDir);
		}
		if(bendDir.magnitude < positionAccuracy)
		{
			// Straight chain along the target line: any side will do.
			bendDir = Vector3.Cross(targetDir, Vector3.up);
			if(bendDir.magnitude < positionAccuracy)
			{
				bendDir = Vector3.Cross(targetDir, Vector3.right);
			}
		}
		bendDir = bendDir.normalized;
		
		// Law of cosines: the elbow lies "along" units down the target line and "height" units off
		// it.
		float along = (upperLength * upperLength - lowerLength * lowerLength + reach * reach) / (2f * reach);
		float height = Mathf.Sqrt(Mathf.Max(0f, upperLength * upperLength - along * along));
		
		Vector3 jointGoal = rootPos + targetDir * along + bendDir * height;
		Vector3 endGoal = rootPos + targetDir * reach;
		
		// Swing the root so the elbow reaches its place, then the elbow so the end reaches the
		// target.
		root.rotation = Quaternion.FromToRotation(joint.position - rootPos, jointGoal - rootPos) * root.rotation;
		joint.rotation = Quaternion.FromToRotation(endEffector.position - joint.position, endGoal - joint.position) * joint.rotation;
	}
}
