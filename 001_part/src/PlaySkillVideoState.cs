/*
 * Plays a skill video full screen after a short delay. The state owns a private actions
 * controller, advanced from Execute on each step, that runs the 20-count delay timer. When the
 * timer exits, the movie is streamed from the server and onVideoPlayed fires. The back button
 * passed in is wired once in Constructor and raises onBackButton.
 */
using UnityEngine;
using System.Collections;

public class PlaySkillVideoState : BasicState {
    public delegate void VoidDeli();
	
	public event VoidDeli onBackButton;
	public event VoidDeli onVideoPlayed;
	
	protected UIButton mBackButton;
    protected XArmSkillVideo mSkillVideo;
	protected ActionsController mActionsController;
	
	public PlaySkillVideoState() {}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mBackButton = (UIButton)aObject["backButton"];
		mBackButton.onTouchUpInside += OnBackButton;
		
		mSkillVideo = (XArmSkillVideo)aObject["skillVideo"];
		
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
	}
	
	public override void Execute(int aStep){
		mActionsController.Execute(aStep);
		base.Execute(aStep);
	}
	
	public override void Enter(){
		base.Enter();
        TimerAction mrTimer = TimerAction.GETTIMER(20, mActionsController);
        mrTimer.onExit += VideoWaitOver;
	}
    private void VideoWaitOver(IUpdateable u)
    {
        PlayVideo();

        if (onVideoPlayed != null)
        {
            onVideoPlayed();
        }
    }
    private void PlayVideo()
    {
        // When mSkillVideo tests false nothing plays, yet VideoWaitOver still raises onVideoPlayed
        // afterwards.
        if (!mSkillVideo)
        {
            return;
        }
        Handheld.PlayFullScreenMovie("http://game-server.example/admin/project/videos/" + mSkillVideo.videoFile, Color.black, FullScreenMovieControlMode.CancelOnInput);
    }
	private void OnBackButton(UIButton sender){
		
		if(onBackButton != null){
			onBackButton();
		}
		
	}
}
