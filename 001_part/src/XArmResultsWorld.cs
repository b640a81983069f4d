/*
 * Runs the post-fight scene. OnStart sets the music, prepares an information popup and a plain
 * popup, sets the background and plays a random sound according to whether the player's fighter
 * won, then opens the credits state. When that state raises onNext, the credits screen is hidden
 * and the results state takes over. The results buttons send the player to the instructions,
 * opponent choice, store or title world. Both states share the same popup and the global match
 * info.
 */
using UnityEngine;
using System.Collections;

public class XArmResultsWorld : XArmGuiWorld 
{
	public UIToolkit winBackground;
	public UIToolkit loseBackground;
	public AudioClip[] winSounds;
	public AudioClip[] loseSounds;
	
	protected ResultsWorldState_Results mResultsState;
	protected ResultsWorldState_Credits mCreditsState;
	protected XArmPopupWithText mPopup;
	
	protected ResultsScreen_Results mScreen_results;
	protected ResultsScreen_Credits mScreen_credits;
	
	protected override void OnStart()
	{
		base.OnStart();
		
		XArmMusic.CHANGETRACK(XArmMusic.TRACK_THEME4);
		
		mInformationPopup = ScriptableObject.CreateInstance<XArmPopupWithTextAndCloseButton>();
		mInformationPopup.Constructor(new Hashtable() { { "popupToolkit" , messageToolkit } });
		mInformationPopup.ChangePopupMessage(""+
	"Congratulations, You survived the fight!\n"+
	"Earn X-Credits for every win. Use X-Credits\n"+
	"for boost and skill upgrades. Gain experience\n"+
	"XP with every fight. The more XP you earn,\n"+
	"the tougher you become.");
		
		GameObject board = GameObject.Find("DaCube");
		Texture2D img;
		// Picks the win or lose background and a random clip from the matching array. Each array
		// needs at least one clip, since Random.Range(0, Length) returns an index from 0 to
		// Length-1 and an empty array leaves no valid index.
		if(Globals.XARM_MATCHINFO.winner == Globals.XARM_PLAYERSFIGHTER)
		{
			img = (Texture2D) Resources.Load("XArmWorlds/XArmResultsWorld/BG_Win@2");
			audio.clip = winSounds[Random.Range(0, winSounds.Length)];
		}
		else
		{
			img = (Texture2D) Resources.Load("XArmWorlds/XArmResultsWorld/BG_Lose@2");
			audio.clip = loseSounds[Random.Range(0, loseSounds.Length)];
		}
		// The chosen texture replaces the main texture on the object named DaCube, which must
		// exist in the scene.
		board.renderer.material.SetTexture("_MainTex", img);
		audio.Play();
		
		// One popup instance is handed to both states, so the results state's "Submitting Fight"
		// message reuses it.
		mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable() { { "popupToolkit" , messageToolkit } });
			
		OnResultsCredits();
	}
	
	private void OnResultsCredits()
	{
		Globals.FLURRY_LOGFLURRYCALL("Screen - Results Credits");
		
		mScreen_credits = ScriptableObject.CreateInstance<ResultsScreen_Credits>();
		mScreen_credits.Constructor(new Hashtable() {{"toolkits", mToolkits}});
		
		mCreditsState = ScriptableObject.CreateInstance<ResultsWorldState_Credits>();
		mCreditsState.Constructor(new Hashtable() {
			{"infoPopup", mInformationPopup},
			{"screen", mScreen_credits},
			{"popup", mPopup},
			{"matchInfo", Globals.XARM_MATCHINFO}
			
		});
		mCreditsState.onNext += OnResultsCreditsComplete;
		mStateController.ChangeState(mCreditsState);
	}
	
	private void OnResultsCreditsComplete()
	{
		// The credits screen is hidden before the results screen is built, so only one set of
		// widgets is on the stage.
		mScreen_credits.Hide();
		OnResultsResults();
	}
	
	private void OnResultsResults()
	{
		Globals.FLURRY_LOGFLURRYCALL("Screen - Results Stats");
		
		mScreen_results = ScriptableObject.CreateInstance<ResultsScreen_Results>();
		mScreen_results.Constructor(new Hashtable() {{"toolkits", mToolkits}});
		
		mResultsState = ScriptableObject.CreateInstance<ResultsWorldState_Results>();
		mResultsState.Constructor(new Hashtable() {
			{"screen", mScreen_results},
			{"popup", mPopup},
			{"matchInfo", Globals.XARM_MATCHINFO}
			
		});
		mResultsState.onRematch += OnPlayAgain;
		mResultsState.onTitle += OnTitle;
		mResultsState.onSelectOpponent += OnSelectOpponent;
		mResultsState.onBoost += OnBoost;
		mStateController.ChangeState(mResultsState);
	}
	
	public override void Execute (int aStep)
	{
		base.Execute (aStep);
	}
	
	protected override void ClearStage()
	{
		Globals.TAPJOY_DESTROYBANNER();
		Globals.TAPJOY_SHOWFEATUREDAPP();
		// mScreen_results is created only after the credits step, so its presence tells which
		// screen is showing.
		if(mScreen_results)
			mScreen_results.Hide();
		else
			mScreen_credits.Hide();
	}
	
	private void OnPlayAgain()
	{
		Globals.FLURRY_LOGFLURRYCALL("Results - Play Again");
		TransitionToWorld("XArmInstructionsWorld");
	}
	
	private void OnSelectOpponent()
	{
		Globals.FLURRY_LOGFLURRYCALL("Results - Select Opponent");
		TransitionToWorld("XArmChooseOpponentWorld");
	}
	
	private void OnBoost()
	{
		Globals.FLURRY_LOGFLURRYCALL("Results - Store");
		TransitionToWorld("XArmStoreWorld");
	}
	
	private void OnTitle()
	{
		Globals.FLURRY_LOGFLURRYCALL("Screen - Results Title");
		TransitionToWorld("XArmTitleWorld");
	}

	/// <summary>
	/// The Android back key goes to the store world, the same as the boost button.
	/// </summary>
	protected override void OnAndroidBackButton ()
	{
		OnBoost();
	}
}
