/*
 * Plays a looping animation on a character. After 60 Update calls it spawns a ragdoll prefab at
 * the character's pose, passes the animated transform to SynchRagdollIn and deactivates the
 * original.
 */
using UnityEngine;

public class XArmRagdollTestWorld : MonoBehaviour {
	
	public GameObject ragdollPrefab;
	public Transform animatedGuy;
	protected int mStep = 0;
	
	// Use this for initialization
	void Start () {
		
		if(animatedGuy)
		{
			animatedGuy.animation.Play("fistChokeDefensiveLoop");
		}
	}
	
	// Update is called once per frame
	void Update () {
		mStep++;
		if(mStep==60)
		{
			if(animatedGuy)
			{
				GameObject ragdollInstance = (GameObject)Object.Instantiate(ragdollPrefab, animatedGuy.position, animatedGuy.rotation);
				XArmAdvancedRagdoll youRagdoll = ragdollInstance.GetComponent<XArmAdvancedRagdoll>();
				youRagdoll.SynchRagdollIn(animatedGuy);
				animatedGuy.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
