/*
 * Android intro scene: Awake starts the analytics session and logs the intro screen, and Update
 * loads the login scene. OnPlayVideo can show the intro movie full screen on black, cancellable by
 * input.
 */
using UnityEngine;

public class XArmIntroWorld_android : MonoBehaviour 
{	
	protected int mCount;
	
	void Awake ()
	{
		FlurryAndroid.onStartSession("FLURRY_ANDROID_API_KEY");
        Globals.FLURRY_LOGFLURRYCALL("Screen - Intro");
	}
	
	void Update()
	{
		Application.LoadLevel("XArmLoginUDIDWorld");
	}
	
	void OnPlayVideo()
	{
		Handheld.PlayFullScreenMovie("XArmIntroVideoWorld/XArmOpenVideo.m4v", new Color(0,0,0,1), FullScreenMovieControlMode.CancelOnInput , FullScreenMovieScalingMode.AspectFill);
	}
}
