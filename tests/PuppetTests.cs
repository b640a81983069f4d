// Tests of the rules the fighter's body rests on: the arm's IK and the ragdoll taking the pose.
using UnityEngine;
using Xunit;

public class PuppetTests
{
	public PuppetTests()
	{
		PlayerLoop.Reset();
	}
	
	static Transform[] CHAIN(string aPrefix)
	{
		Transform upper = new GameObject(aPrefix + "Upperarm").transform;
		Transform fore = new GameObject(aPrefix + "Forearm").transform;
		Transform palm = new GameObject(aPrefix + "Palm").transform;
		fore.parent = upper;
		palm.parent = fore;
		fore.localPosition = new Vector3(1, 0, 0);
		palm.localPosition = new Vector3(1, 0, 0);
		return new[] { upper, fore, palm };
	}
	
	[Fact]
	public void TheArmsEndReachesAReachableTarget()
	{
		Transform[] bones = CHAIN("Fighter");
		Vector3 target = new Vector3(0.6f, 1.1f, 0.4f);
		
		new IK1JointAnalytic().Solve(bones, target);
		
		Assert.True(Vector3.Distance(bones[2].position, target) < 0.001f);
		Assert.True(Mathf.Abs(Vector3.Distance(bones[0].position, bones[1].position) - 1) < 0.001f);
	}
	
	[Fact]
	public void TheRagdollTakesThePoseBoneByBoneName()
	{
		Transform[] animated = CHAIN("Fighter");
		animated[1].localRotation = Quaternion.Euler(0, 0, 45);
		animated[2].localPosition = new Vector3(0.8f, 0.1f, 0);
		Transform[] ragdollBones = CHAIN("Fighter");
		AdvancedRagdoll ragdoll = ragdollBones[0].gameObject.AddComponent<AdvancedRagdoll>();
		ragdoll.ragdollRoot = ragdollBones[0];
		
		ragdoll.SynchRagdollIn(animated[0]);
		
		Assert.Equal(45f, ragdollBones[1].localEulerAngles.z, 3);
		Assert.Equal(new Vector3(0.8f, 0.1f, 0), ragdollBones[2].localPosition);
		Assert.True(Vector3.Distance(animated[2].position, ragdollBones[2].position) < 0.001f);
	}
}
