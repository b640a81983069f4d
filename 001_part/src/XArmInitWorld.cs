/*
 * Startup scene: caps the frame rate at 60 and loads the Android intro scene.
 */
using UnityEngine;

public class XArmInitWorld : MonoBehaviour {
	
	void Start () {
		Application.targetFrameRate = 60;
		Application.LoadLevel("XArmIntroWorld_android");
	}
	

}
