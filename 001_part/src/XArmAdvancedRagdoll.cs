using UnityEngine;

// our ragdool, we can warp realasticly between ragdoll and animation so that
// characters can get bent over and thrown around

public class XArmAdvancedRagdoll : AdvancedRagdoll {

	/// <summary>
	/// Neck rigidbody found in Awake; head and AddLocalVelocityToHead read it.
	/// </summary>
	protected Rigidbody mHead;
	protected CharacterJoint mCharacterHipJoint;

	void Awake() {
		// Find returns null if any bone on this path is renamed, and the next line then throws.
		Transform head = transform.Find("FighterPelvis/FighterSpine1/FighterSpine2/FighterSpine3/FighterSpine4/FighterRibcage/FighterNeck1/FighterNeck2/FighterHead");
		mHead = head.rigidbody;
	}

	/// <summary>
	/// Each call adds a new joint; the field keeps only the latest, and earlier ones stay attached.
	/// </summary>
	public void AttachToTable(Rigidbody aTable) {
		mCharacterHipJoint = ragdollRoot.gameObject.AddComponent<CharacterJoint>();
		mCharacterHipJoint.connectedBody = aTable;
		// Anchor is in the ragdoll root's local space, half a unit up from its origin.
		mCharacterHipJoint.anchor = new Vector3(0f, 0.5f, 0f);
		mCharacterHipJoint.swingAxis = new Vector3(0f, 0f, 1f);
		mCharacterHipJoint.axis = new Vector3(1f, 0f, 0f);
	}

	public Transform head {
		get {
			return mHead.transform;
		}
	}

	/// <summary>
	/// Scales by 5 and applies as a continuous force, so the effect depends on the head's mass.
	/// </summary>
	public void AddLocalVelocityToHead(Vector3 aVelocity) {
		mHead.AddForce(aVelocity * 5f);
	}
	
}
