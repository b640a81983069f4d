/*
 * Runs the screen shown after a skill video. OnStart creates the back button, hands it and
 * XArmStoreWorld.XARM_CURRENTSKILLVIDEO to a PlaySkillVideoState, builds the text block, finds the
 * "DaInstructions" object and then enters that state. When the state reports that the video
 * played, OnVideoPlayed swaps the instructions texture, shows the unlocked skill's name and saves
 * the fighter. The back button or the Android back key fades out the instructions and returns to
 * the store world.
 */
using System.Collections;
using UnityEngine;
using Easing;


public class XArmPlaySkillVideoWorld : XArmGuiWorld
{
	protected UIButton mBackButton;
	
	protected PlaySkillVideoState mPlaySkillVideoState;
	
	protected UIGameObject mLearnedText;
	protected UIGameObject mInfoText;
	
	protected GameObject mInstructions;
	
	public XArmPlaySkillVideoWorld()
	{		
	}
		
    protected override void OnStart()
    {
    	base.OnStart();
    	
    	mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png", 0, 0, 1);
    	mBackButton.position = new Vector3(Screen.width-mBackButton.width,0,0);
    	Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton);    	
    	
    	mPlaySkillVideoState = ScriptableObject.CreateInstance<PlaySkillVideoState>();
		mPlaySkillVideoState.Constructor(new Hashtable(){
			{"skillVideo", XArmStoreWorld.XARM_CURRENTSKILLVIDEO},
			{"backButton", mBackButton}
		});
		mPlaySkillVideoState.onBackButton += OnContinue;
		mPlaySkillVideoState.onVideoPlayed += OnVideoPlayed;
	
		Debug.Log(gameObjectToolkit);
		
        mLearnedText = Fonts.GETTEXTBLOCK(gameObjectToolkit, "sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.MiddleCenter, TextAlignment.Center, 32);
        mLearnedText.position = new Vector3(Screen.width/2,-Screen.height/3, 0);
		
        mInstructions = GameObject.Find("DaInstructions");
		
		mStateController.ChangeState(mPlaySkillVideoState);
    }
    
    void OnVideoPlayed()
    {
		if(XArmStoreWorld.XARM_CURRENTSKILLVIDEO == null)
		{
			return;
		}
		
		// The texture is loaded by name as "SkillVideo_" plus the video id, so a resource with
		// that name must exist for it to show.
		mInstructions.renderer.material.SetTexture("_MainTex", (Texture2D)Resources.Load("SkillVideo_"+XArmStoreWorld.XARM_CURRENTSKILLVIDEO.videoId));
		
		mLearnedText.client.GetComponent<TextMesh>().text = "Awesome \n You unlocked: "+XArmStoreWorld.XARM_CURRENTSKILLVIDEO.videoName;	
		
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
    }
    
    protected override void ClearStage()
    {
		// Slides the text to Screen.height/2, which lies above the top edge in this negative-down
		// layout.
		mLearnedText.positionTo(.5f ,new Vector3(Screen.width/2,Screen.height/2, 0), Easing.Sinusoidal.easeIn);
		
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
    }
    
    void OnContinue()
    {
		mInstructions.animation.Play("DaCubeFadeOut");
		TransitionToWorld("XArmStoreWorld");
    }
    
    protected override void OnAndroidBackButton()
    {
		OnContinue();
    }
}
