using UnityEngine;
using System.Collections.Generic;

// AdvancedRagdoll: the base of XArmAdvancedRagdoll, written here. It holds the ragdoll's root bone
// and takes over the pose of an animated fighter, so the ragdoll starts where the fighter stood.

public class AdvancedRagdoll : MonoBehaviour {

	/// <summary>
	/// Top bone of the ragdoll (set on the prefab); the joint to the table hangs on it. When unset,
	/// the ragdoll's own transform is used as the root.
	/// </summary>
	public Transform ragdollRoot;

	/// <summary>
	/// Copies the local position and rotation of every animated bone under aAnimatedRoot onto the
	/// ragdoll bone of the same name. Bones only one side has are left as they are; when a name
	/// appears twice in the animated hierarchy, the first one found is used.
	/// </summary>
	public void SynchRagdollIn(Transform aAnimatedRoot) {
		Transform lRoot = ragdollRoot;
		if(lRoot == null) {
			lRoot = transform;
		}
		
		Dictionary<string, Transform> lAnimatedBones = new Dictionary<string, Transform>();
		foreach(Transform lBone in aAnimatedRoot.GetComponentsInChildren<Transform>()) {
			if(!lAnimatedBones.ContainsKey(lBone.name)) {
				lAnimatedBones.Add(lBone.name, lBone);
			}
		}
		
		foreach(Transform lRagdollBone in lRoot.GetComponentsInChildren<Transform>()) {
			Transform lAnimatedBone;
			if(lAnimatedBones.TryGetValue(lRagdollBone.name, out lAnimatedBone)) {
				lRagdollBone.localPosition = lAnimatedBone.localPosition;
				lRagdollBone.localRotation = lAnimatedBone.localRotation;
			}
		}
	}// END SynchRagdollIn
	
}
