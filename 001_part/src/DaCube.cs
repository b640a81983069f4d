/*
 * Plays the fade-in or fade-out clip on the attached Animation component.
 */
using UnityEngine;

public class DaCube : MonoBehaviour {
	
	
	public void AnimateIn() {
		animation.Play("DaCubeFadeIn");
	}
	
	public void AnimateOut() {
		animation.Play("DaCubeFadeOut");
	}
}
