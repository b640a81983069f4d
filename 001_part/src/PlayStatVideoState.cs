/*
 * A state that waits before playing a stat video full screen and passes on back-button presses.
 * Enter starts a timer of 20 on the state's own ActionsController, which Execute advances each
 * step. When the timer exits, PlayVideo runs and then onVideoPlayed fires.
 */
using System.Collections;
using UnityEngine;

public class PlayStatVideoState : BasicState
{
    public delegate void VoidDeli();
    public event VoidDeli onBackButton;
    
    public event VoidDeli onVideoPlayed;
    
	protected UIButton mBackButton;

	protected XArmStatVideo mStatVideo;

    protected ActionsController mActionsController;
    
	public PlayStatVideoState()
	{
	}
	
    public override void Constructor(Hashtable aObject)
    {
    	base.Constructor(aObject);
		
		mBackButton = (UIButton)aObject["backButton"];
		mBackButton.onTouchUpInside += OnBackButton;
		
		mStatVideo = (XArmStatVideo)aObject["statVideo"];
		
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
    }
    
    public override void Execute(int aStep)
    {
    	mActionsController.Execute(aStep);
    	
        base.Execute(aStep);
    }
    
    public override void Enter()
    {
    	base.Enter();
		
		// The timer belongs to mActionsController, so it only advances while Execute is being
		// called.
		TimerAction ta = TimerAction.GETTIMER(20, mActionsController);
		ta.onExit += VideoWaitOver;
    }
    
	void VideoWaitOver(IUpdateable u)
	{
		PlayVideo();	
		
		if(onVideoPlayed != null)
		{
			onVideoPlayed();	
		}
	}
    
    void PlayVideo()
    {
    	// With no stat video supplied nothing plays, yet VideoWaitOver still raises onVideoPlayed.
    	if(!mStatVideo)
    	{
			return;	
		}
		
		Handheld.PlayFullScreenMovie("http://game-server.example/admin/project/videos/"+mStatVideo.videoFile, Color.black);
    }
    
    void OnBackButton(UIButton sender)
    {
		if(onBackButton!=null)
		{
			onBackButton();		
		}
    }
}
