/*
 * Runs the screen shown after a stat video: a PlayStatVideoState plays it, then the screen shows
 * whether the player's bet won and how the fighter's stats grew. OnVideoPlayed builds two bar
 * views at the same spot, one in front with the old stats and one behind with the new totals and
 * green bonus numbers, then writes the new totals into the global fighter and caches it. Leaving
 * by the back button or the Android back key switches to a SyncPlayerState that uploads the stats
 * and then returns to the store world. Execute drives both bar views once they exist.
 */
using System.Collections;
using UnityEngine;
using Easing;


public class XArmPlayStatVideoWorld : XArmGuiWorld
{
	protected XArmPopupWithText mPopup;
	
	protected UIButton mBackButton;
	
	protected PlayStatVideoState mPlayStatVideoState;
	
	protected SyncPlayerState mSyncPlayerState;
	
	protected UIGameObject mLearnedText;
	protected UIGameObject mInfoText;
	
	protected XArmFiveBarView mFiveBarView;
	protected XArmFiveBarView mBehindFiveBarView;
	
	public XArmPlayStatVideoWorld()
	{		
	}
	
    protected override void OnStart()
    {
    	base.OnStart();
    	
    	mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png", 0, 0, 1);
    	mBackButton.position = new Vector3(Screen.width-mBackButton.width,0,0);
    	Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton);    	
    	
    	mPlayStatVideoState = ScriptableObject.CreateInstance<PlayStatVideoState>();
		mPlayStatVideoState.Constructor(new Hashtable(){
			{"statVideo", XArmStoreWorld.XARM_CURRENTSTATVIDEO},
			{"backButton", mBackButton}
		});
		mPlayStatVideoState.onBackButton += OnContinue;

		mPlayStatVideoState.onVideoPlayed += OnVideoPlayed;
	
        mLearnedText = Fonts.GETTEXTBLOCK(gameObjectToolkit, "sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.MiddleCenter, TextAlignment.Center, 20);
        mLearnedText.position = new Vector3(Screen.width/2,-Screen.height/3, 0);
		
        mInfoText = Fonts.GETTEXTBLOCK(gameObjectToolkit, "sqrRoman", Fonts.COLOR_WHITE, TextAnchor.MiddleCenter, TextAlignment.Center, 14);
        // The info line sits 20 units, times hdMultiplier, below the headline.
        mInfoText.position = new Vector3(Screen.width/2, mLearnedText.position.y - 20*UI.instance.hdMultiplier, 0);

		mStateController.ChangeState(mPlayStatVideoState);
    }
    
    void OnVideoPlayed()
    {
		if(XArmStoreWorld.XARM_CURRENTSTATVIDEO == null)
		{
			return;
		}
		
		mLearnedText.client.GetComponent<TextMesh>().text = "Way To Go! You bet on "+XArmStoreWorld.XARM_CURRENTSTATVIDEO.chosenFighterName;
		
		if(XArmStoreWorld.XARM_CURRENTSTATVIDEO.betCorrectly)
		{
			mInfoText.client.GetComponent<TextMesh>().text = "He won! You get these awesome stat boosts!";
		}
		else
		{
			mInfoText.client.GetComponent<TextMesh>().text = "Sadly, he lost but you still get these stat boosts";	
		}
		
		float yy = 40*UI.instance.hdMultiplier;
		
		mFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
		mFiveBarView.Constructor(new Hashtable(){
			{"toolkit", fiveBarViewToolkit},
			{"bar", "StatusBar_FillOrange.png"},
			{"border", "StatusBar_BG.png"}
		});
		mFiveBarView.x = Screen.width/2f - 120*UI.instance.hdMultiplier;
		mFiveBarView.y = -Screen.height/2 + 18*UI.instance.hdMultiplier;
		
		// The front view drops its backgrounds, numbers and stats count, so only its bars show
		// over the view behind it.
		mFiveBarView.RemoveBackgrounds();
		mFiveBarView.DisableNumbers();
		mFiveBarView.HideStatsCount();

		mBehindFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
		mBehindFiveBarView.Constructor(new Hashtable(){
			{"toolkit", fiveBarViewToolkit},
			{"bar", "StatusBar_FillOrange.png"},
			{"border", "StatusBar_BG.png"}
			});
		mBehindFiveBarView.x = Screen.width/2f - 120*UI.instance.hdMultiplier;
		mBehindFiveBarView.y = -Screen.height/2 + 18*UI.instance.hdMultiplier;
		// A z of 5 places this copy behind the front view at the same x and y, so wherever its
		// bars are longer, the extra length shows as the gain.
		mBehindFiveBarView.z = 5;
		
		
		mBehindFiveBarView.DisableNames();
		mBehindFiveBarView.AddSecondBlocks(Fonts.COLOR_GREEN);
		
		// Bonus amounts appear in parentheses; for example, a winnerStamina of "5" shows as "(5)".
		mBehindFiveBarView.SetSecondBlocksText("("+XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerStamina+")",
			"("+XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerStrength+")",
			"("+XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerPunching+")",
			"("+XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerKicking+")",
			"("+XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerMental+")");

		
		// Stats are stored as strings on both objects, so each one is parsed; int.Parse throws on
		// text that is not a number.
		int stamina = int.Parse(Globals.XARM_PLAYERSFIGHTER.stamina) + int.Parse(XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerStamina);
		int strength = int.Parse(Globals.XARM_PLAYERSFIGHTER.strength) + int.Parse(XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerStrength);
		int punching = int.Parse(Globals.XARM_PLAYERSFIGHTER.punching) + int.Parse(XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerPunching);
		int kicking = int.Parse(Globals.XARM_PLAYERSFIGHTER.kicking) + int.Parse(XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerKicking);
		int mental = int.Parse(Globals.XARM_PLAYERSFIGHTER.mental) + int.Parse(XArmStoreWorld.XARM_CURRENTSTATVIDEO.winnerMental);
		
		// Each total is capped at 100 but has no lower bound: 97 stamina plus a 5 bonus gives 102,
		// which is stored as 100.
		if(stamina > 100) { stamina = 100;}
		if(strength > 100) { strength = 100;}
		if(punching > 100) { punching = 100;}
		if(kicking > 100) { kicking = 100;}
		if(mental > 100) { mental = 100;}
		
		// The front view gets the stats from before the bonus, so these reads must come before the
		// global fighter is overwritten below.
		mFiveBarView.stamina = float.Parse(Globals.XARM_PLAYERSFIGHTER.stamina);
		mFiveBarView.strength = float.Parse(Globals.XARM_PLAYERSFIGHTER.strength);
		mFiveBarView.punching = float.Parse(Globals.XARM_PLAYERSFIGHTER.punching);
		mFiveBarView.kicking = float.Parse(Globals.XARM_PLAYERSFIGHTER.kicking);
		mFiveBarView.mental = float.Parse(Globals.XARM_PLAYERSFIGHTER.mental);
		
		mBehindFiveBarView.stamina = stamina;
		mBehindFiveBarView.strength = strength;
		mBehindFiveBarView.punching = punching;
		mBehindFiveBarView.kicking = kicking;
		mBehindFiveBarView.mental = mental;
		
		
		// The totals are written back as strings, replacing the fighter's stats; SaveToCache
		// stores them, and SyncPlayerState later sends these same values.
		Globals.XARM_PLAYERSFIGHTER.stamina = stamina+"";
		Globals.XARM_PLAYERSFIGHTER.strength = strength+"";
		Globals.XARM_PLAYERSFIGHTER.punching = punching+"";
		Globals.XARM_PLAYERSFIGHTER.kicking = kicking+"";
		Globals.XARM_PLAYERSFIGHTER.mental = mental+"";

		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
    }
    
    public override void Execute(int aStep)
    {
    	base.Execute(aStep);
    	
    	// The bar views are only created once the video has played, so both are checked for null.
    	if(mFiveBarView != null)
    	{
			mFiveBarView.Execute(aStep);
		}
		
    	if(mBehindFiveBarView != null)
    	{
			mBehindFiveBarView.Execute(aStep);
		}
    }
    
    protected override void ClearStage()
    {
		if(mBehindFiveBarView != null)
    	{
    		mBehindFiveBarView.hidden = true;
    	}
    	
		if(mFiveBarView != null)
    	{
    		mFiveBarView.hidden = true;
    	}
		
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
    }
    
    void OnContinue()
    {
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
		
		// A new popup and sync state are created on every call; the sync state hides the popup and
		// fires onSync whether the request succeeds or fails.
		mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable(){{"popupToolkit", messageToolkit}});
		
		mSyncPlayerState = ScriptableObject.CreateInstance<SyncPlayerState>();
		mSyncPlayerState.Constructor(new Hashtable(){{"popup", mPopup}});
		mSyncPlayerState.onSync += OnSync;

		mStateController.ChangeState(mSyncPlayerState);
    }
    
    protected override void OnAndroidBackButton()
    {
		OnContinue();
    }
    
    /// <summary>
    /// Reached after the sync request completes or reports an error.
    /// </summary>
    void OnSync()
    {
		TransitionToWorld("XArmStoreWorld");
    }
}
