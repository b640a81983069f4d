/*
 * Choose-opponent world. OnStart runs LoadOpponentsState, and once that state reports the fighter
 * list, OnFightersLoaded builds the screen, walks the player's own fighter on from the left and
 * switches to ChooseOpponentState over a centered list of opponents. When the player confirms,
 * OnFighterChosen turns the selected XML node into global opponent player, fighter and match-info
 * objects and moves to the instructions world, while back leads to the store world. ClearStage
 * hides the screen and walks the fighter off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// X arm choose opponent world.
/// </summary>
public class XArmChooseOpponentWorld : XArmGuiWorld {
	
	
	/// <summary>
	/// The fighter prefab.
	/// </summary>
	public GameObject fighterPrefab;
	
	/// <summary>
	/// The left fighter center.
	/// </summary>
	public Transform leftFighterCenter;
	
	/// <summary>
	/// The center.
	/// </summary>
	public Transform center;
	
	/// <summary>
	/// The entry.
	/// </summary>
	public Transform entry;
	
	/// <summary>
	/// The exit.
	/// </summary>
	public Transform exit;
	
	/// <summary>
	/// The player's own fighter model, created only after the opponents load.
	/// </summary>
	protected GameObject mLeftFighter;
	
	protected XArmPopupWithText mPopup;
	protected XArmCenterObjectList mBaseFightersList;
	protected LoadOpponentsState mLoadOpponentsState;
	protected ChooseOpponentState mChooseOpponentState;
	protected BuyFighterState mBuyFighterState;
	
	protected ChooseOpponentScreen mScreen;

	/// <summary>
	/// Raises the start event.
	/// </summary>
	override protected void OnStart () {
		base.OnStart ();
		
		Globals.FLURRY_LOGFLURRYCALL("Screen - Choose Opponent");

		// The loading popup is shared: LoadOpponentsState shows it and OnFightersLoaded hides it.
		mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable(){
			{"popupToolkit", messageToolkit},
		});
		
		mLoadOpponentsState = ScriptableObject.CreateInstance<LoadOpponentsState>();
		mLoadOpponentsState.Constructor(new Hashtable(){
			{"actionsController", mActionsController},
			{"popup",mPopup},
		});
		mLoadOpponentsState.onFightersLoaded += OnFightersLoaded;
		
		mStateController.ChangeState(mLoadOpponentsState);
		
		XArmMusic.CHANGETRACK(XArmMusic.TRACK_THEME2);
		
		// Built here but used only once OnFightersLoaded passes it to ChooseOpponentState.
		mInformationPopup = ScriptableObject.CreateInstance<XArmPopupWithTextAndCloseButton>();
		mInformationPopup.Constructor(new Hashtable(){
			{"popupToolkit", messageToolkit},
		});
		mInformationPopup.ChangePopupMessage(XArmAppSettings.POPUPMESSAGE_CHOOSEOPPONENT);
	}


	/// <summary>
	/// Raises the fighters loaded event.
	/// </summary>
	/// <param name="aFightersList">A fighter list.</param>
	protected void OnFightersLoaded( XMLNodeList aFightersList) {

		// Unsubscribes at once, so the setup below runs only once for this state.
		mLoadOpponentsState.onFightersLoaded -= OnFightersLoaded;
		
		//build the screen
		mScreen = ScriptableObject.CreateInstance<ChooseOpponentScreen>();
		mScreen.Constructor(new Hashtable(){
			{"toolkits", mToolkits},
		});
		
		//connect back screen
		mScreen.onBackPressed += OnBackPressed;
		
		//PUT IN YOUR FIGHTER ONSTAGE
		
		
		ArrayList idleAnimations= new ArrayList();
		idleAnimations.Add("standingIdle");
		idleAnimations.Add("standingIdle2");
		idleAnimations.Add("standingIdle3");
		
	
		// Integer Random.Range excludes the upper bound, so an index of 0..2 picks one of the
		// three idle clips.
		int randomInt =Random.Range(0, idleAnimations.Count);
		
		string idleNamePicked= (string)idleAnimations[randomInt];
		
		
		// Spawned 5 units along -x from leftFighterCenter and then moved to the centre at speed
		// 0.1. ClearStage moves it back to the same offset.
		mLeftFighter = (GameObject)Instantiate(
			XArmPlayersFighter.GETBASEFIGHTER(Globals.XARM_PLAYERSFIGHTER.basemodel), 
			leftFighterCenter.position + new Vector3(-5,0,0), 
			leftFighterCenter.rotation);

		mLeftFighter.animation.Play(idleNamePicked);
		
		
		XArmCustomizer fighterCustomizer = mLeftFighter.GetComponent<XArmCustomizer>();
		fighterCustomizer.SetFromPlayersFighter(Globals.XARM_PLAYERSFIGHTER);
		
		
		//Move it onstage
		Move3dObjectToVectorAction playerFighterMoveInAction = ScriptableObject.CreateInstance<Move3dObjectToVectorAction>();
		
		
		// "start" is read from the transform just after spawning, so the move begins at the
		// offscreen offset.
		playerFighterMoveInAction.Constructor(new Hashtable(){
			{"transform", mLeftFighter.transform},
			{"start", mLeftFighter.transform.position},
			{"end", leftFighterCenter.position},
			{"speed", 0.1f}
		});
		
		mActionsController.AddAction(playerFighterMoveInAction);
		
		
		
		
		
		mBaseFightersList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
		// The list gets the prefab, the loaded nodes and the three stage transforms.
		// ChooseOpponentState later drives it with NextItem, PreviousItem and Execute.
		mBaseFightersList.Constructor(new Hashtable(){
			{"prefab", fighterPrefab},
			{"list", aFightersList},
			{"center", center},
			{"entry", entry},
			{"exit", exit},
		});
		
		
		mChooseOpponentState= ScriptableObject.CreateInstance<ChooseOpponentState>();
		mChooseOpponentState.Constructor(new Hashtable(){
			{"infoPopup",mInformationPopup},
			{"screen", mScreen},
			{"actionsController", mActionsController},
			{"popup", mPopup},
			{"baseFighters", mBaseFightersList},
		});
		mChooseOpponentState.onFighterChosen += OnFighterChosen;
		
		// The loading popup is hidden before ChooseOpponentState enters, since that state may show
		// the info popup.
		mPopup.HidePopupMessage();
		mStateController.ChangeState(mChooseOpponentState);
	}
	
	/// <summary>
	/// Clears the stage.
	/// </summary>
	override protected void ClearStage() {
		// The screen, fighter and list stay null until OnFightersLoaded runs, hence the checks.
		if(mScreen)
			mScreen.onBackPressed -= OnBackPressed;
	
	
		//BACKOUT THE LEFTFIGHTER
		if(mScreen){mScreen.Hide();}
		if(mLeftFighter)
		{
			Move3dObjectToVectorAction playerFighterMoveOutAction = ScriptableObject.CreateInstance<Move3dObjectToVectorAction>();
			
			
			playerFighterMoveOutAction.Constructor( new Hashtable(){
				{"transform", mLeftFighter.transform},
				{"start", mLeftFighter.transform.position},
				{"end", leftFighterCenter.position + new Vector3(-5,0,0)},
				{"speed", 0.1f}
			});
			mActionsController.AddAction(playerFighterMoveOutAction);
		}
		
		
		
		
		if(mBaseFightersList) {
			// Clears the opponent list's selection as the stage is torn down.
			mBaseFightersList.SelectNone();
		}
	}
	
	/// <summary>
	/// Raises the back pressed event.
	/// </summary>
	private void OnBackPressed() {
		TransitionToWorld("XArmStoreWorld");
	}
	
	/// <summary>
	/// Android back behaves like the screen's back button.
	/// </summary>
	protected override void OnAndroidBackButton() {
		OnBackPressed();	
	}
	
	private void OnFighterChosen() {
		
		
		//current node is the opponent fighter
		XMLNode fighterNode = mBaseFightersList.currentItemInfo;
		
		Globals.XARM_OPPONENTPLAYER= ScriptableObject.CreateInstance<XArmPlayer>();
		Globals.XARM_OPPONENTPLAYER.Constructor(new Hashtable(){
			{"userNode", fighterNode},
		});
		
		
		// Skill videos 1 to 20 are added to the opponent, one call per id.
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(1);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(2);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(3);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(4);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(5);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(6);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(7);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(8);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(9);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(10);
		
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(11);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(12);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(13);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(14);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(15);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(16);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(17);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(18);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(19);
		Globals.XARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(20);
		
		
		
		
		Globals.XARM_OPPONENTFIGHTER=ScriptableObject.CreateInstance<XArmPlayersFighter>();
		Globals.XARM_OPPONENTFIGHTER.Constructor(new Hashtable(){
			{"playerNode", fighterNode},
		});
		
		
		
		// Must come before the logging below, which reads playerid and names through
		// XARM_OPPONENTFIGHTER.player.
		Globals.XARM_OPPONENTFIGHTER.player = Globals.XARM_OPPONENTPLAYER;

		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Opponent Id", Globals.XARM_OPPONENTFIGHTER.player.playerid + "");
		flurryParams.Add("Opponent Name", Globals.XARM_OPPONENTFIGHTER.player.firstname + " " + Globals.XARM_OPPONENTFIGHTER.player.lastname + "");
		flurryParams.Add("Opponent Fighter Id", Globals.XARM_OPPONENTFIGHTER.fighterId + "");
		flurryParams.Add("Opponent Fighter XP", Globals.XARM_OPPONENTFIGHTER.xp + "");
		// Stat totals are logged as text with "/500" appended, for example "300/500".
		flurryParams.Add("Opponent Stat Count", Globals.XARM_OPPONENTFIGHTER.totals + "/500");
		flurryParams.Add("Player Id", Globals.XARM_PLAYERSFIGHTER.player.playerid + "");
		flurryParams.Add("Player Name", Globals.XARM_PLAYERSFIGHTER.player.firstname + " " + Globals.XARM_PLAYERSFIGHTER.player.lastname + "");
		flurryParams.Add("Player Fighter Id", Globals.XARM_PLAYERSFIGHTER.fighterId + "");
		flurryParams.Add("Player Fighter XP", Globals.XARM_PLAYERSFIGHTER.xp + "");
		flurryParams.Add("Player Stat Count", Globals.XARM_PLAYERSFIGHTER.totals + "/500");
		
		Globals.FLURRY_LOGCALLWITHPARAMS("Choose Opponent", flurryParams);
		
		// The match info pairs the player's fighter on the left with the opponent on the right and
		// is set before leaving for the instructions world.
		Globals.XARM_MATCHINFO = ScriptableObject.CreateInstance<XArmMatchInfo>();
		Globals.XARM_MATCHINFO.Constructor(new Hashtable(){
			{"leftFighter", Globals.XARM_PLAYERSFIGHTER},
			{"rightFighter", Globals.XARM_OPPONENTFIGHTER},
			{"decision", "Decision"},
		});
		
		TransitionToWorld("XArmInstructionsWorld");
	}

}
