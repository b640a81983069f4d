/*
 * On Awake, plays one clip chosen at random from animationList.
 */
using UnityEngine;

public class ProfileGuy : MonoBehaviour {
	
	public bool instantAnimate;
	
	public string[] animationList;
	
	void Awake() {
		BustOutTemp();
	}
	
	private void BustOutTemp() {
		// The integer Random.Range excludes its maximum, so the index stays below
		// animationList.Length.
		string animationString = animationList[Random.Range(0, animationList.Length)];
		animation.Play(animationString);
	}
}
