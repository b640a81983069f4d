using UnityEngine;

/// <summary>
/// Scales every middle joint angle by one shared lerp factor. The search for that factor ends when
/// the end effector's distance from the root matches the target's; then the root swings to face the
/// target.
/// </summary>
public class IKSimple : IKSolver {
		
	public int maxIterations = 100;
	
	public override void Solve (Transform[] bones, Vector3 target)
	{
		// Needs at least three bones, and the last bone is the end effector.
		Transform endEffector = bones[bones.Length-1];
		
		// CCD stuff
		Vector3[] cross = new Vector3[bones.Length-2];
		float[] angles = new float[bones.Length-2];
		Quaternion[] origQuaternion = new Quaternion[bones.Length-2];
		
		for(int i = 0; i < bones.Length - 2; i++)
		{
			// The bend axis is stored in bones[i]'s local space, so it stays valid as parent bones
			// rotate.
			cross[i] = Vector3.Cross(bones[i+1].position - bones[i].position, bones[i+2].position - bones[i+1].position);
			cross[i] = Quaternion.Inverse(bones[i].rotation) * cross[i];
			cross[i] = cross[i].normalized;
			
			// angles[i] is the bend at joint i+1, where 180 means the limb is straight.
			angles[i] = Vector3.Angle(bones[i+1].position - bones[i].position, bones[i+1].position - bones[i+2].position);
			origQuaternion[i] = bones[i+1].localRotation;
		}
			
		// Calculate bone lengths
		float[] boneLengths = new float[bones.Length-1];
		float totalLength = 0;
		for(int i = 0; i < bones.Length-1; i++)
		{
			boneLengths[i] = (bones[i+1].position - bones[i].position).magnitude;
			totalLength += boneLengths[i];
		}
		
		// Tolerance scales with chain length, e.g. a 2-unit chain stops within 0.002. This
		// overwrites the inherited default.
		positionAccuracy = totalLength * 0.001f;
		
		float curDist = (endEffector.position - bones[0].position).magnitude;
		float targetDist = (target-bones[0].position).magnitude;
		
		float maxLerp, minLerp;
		bool hasGoneThroughMax = false;
		bool hasTraveledFurther = false;
		if(targetDist > curDist)
		{
			hasGoneThroughMax = true;
			minLerp = 1;
			maxLerp = 0;
		}
		else
		{
			hasTraveledFurther = true;
			minLerp = 1;
			maxLerp = 0;
		}
		int curIterations = 0;		
		while(Mathf.Abs(curDist - targetDist) > positionAccuracy && curIterations < maxIterations)
		{
			
			curIterations++;
			
			float curLerp;
			if(!hasGoneThroughMax)
			{
				curLerp = minLerp;
			}
			else
			{
				curLerp = (maxLerp + minLerp) / 2;
			}
			
			// if we've gone from min to max, rotate within the bounds
			
			// I want to dynamically check if we've moved further than our target
			// If we have, lock our limp position at max
			// otherwise, move back to starting position
			// This will put the arm at it's farthest while within IK bounds
			for(int i = 0; i < bones.Length-2; i++)
			{
				float newAngle;
				if(!hasTraveledFurther)
				{
					// A lerp of 0 straightens the joint, and 1 keeps the captured angle.
					newAngle = Mathf.Lerp(180, angles[i], curLerp);
				}
				else
				{
					// Here a lerp of 1 bends the joint 30 degrees past the captured angle.
					newAngle = angles[i] * (1 - curLerp) + (angles[i] - 30) * curLerp;
				}
				float diffAngle = angles[i] - newAngle;
				Quaternion newQuaternion = Quaternion.AngleAxis(diffAngle, cross[i]);
				// Always applied on top of the captured local rotation, so passes replace each
				// other rather than accumulate.
				Quaternion finalQuaternion = newQuaternion * origQuaternion[i];
				bones[i+1].localRotation = finalQuaternion;
			}
			
			
			curDist = (endEffector.position - bones[0].position).magnitude;
			// determine if we've exceeded our bounds
			if(targetDist > curDist)
			{
				hasGoneThroughMax = true;
			}
			
			// If the arm is too close, do more accurate search with more
			// samples
			if(hasGoneThroughMax)
			{
				if(targetDist > curDist)
				{
					minLerp = curLerp;
				}
				else
				{
					maxLerp = curLerp;
				}
				
				if(minLerp < 0.01f)
				{
					break;
				}
			}
			else
			{
				maxLerp = curLerp;
				minLerp++;
			}
		}
		
		// rotate to point at the pos
		bones[0].rotation = Quaternion.AngleAxis(Vector3.Angle(endEffector.position - bones[0].position, target - bones[0].position), Vector3.Cross(endEffector.position - bones[0].position, target - bones[0].position)) * bones[0].rotation;
		
	}
}
