/*
 * Runs the instructions scene. On start it hides the icon of each skill whose video the player
 * owns. It then builds the InstructionsScreen and the InstructionsState, connects the state's skip
 * and main-menu events, and hands the state to the state controller. Skip goes to a random level,
 * while main menu and the Android back button go to the store world. ClearStage plays the scene
 * object's out animation and hides the screen.
 */
using System.Collections;
using UnityEngine;

public class XArmInstructionsWorld : XArmGuiWorld
{
	/// <summary>
	/// Scene object; inside this class the name InstructionsScreen in an expression such as the one
	/// in ClearStage means this field, not the screen class.
	/// </summary>
	public GameObject InstructionsScreen;
	
	public GameObject ArmBarIcon;
	public GameObject CollarTieIcon;
	public GameObject CrossIcon;
	public GameObject ElbowSmashIcon;
	public GameObject FistChokeIcon;
	public GameObject FootThrustIcon;
	public GameObject ForearmSmashIcon;
	public GameObject HammerFistIcon;
	public GameObject JabIcon;
	public GameObject KnifeHandIcon;
	public GameObject KneeStrikeIcon;
	public GameObject ShinStrikeIcon1;
	public GameObject ShinStrikeIcon2;
	public GameObject UppercutIcon;
	public GameObject HookIcon;
	public GameObject NeckCrankIcon;
	public GameObject CobraStrikeIcon;
	

	
	protected InstructionsState mInstructionsState;
	protected InstructionsScreen mScreen;
	
	protected XArmCenterObjectList mBaseVideosList;
	public GameObject	videoPrefab;
	public Transform	center;
	public Transform	entry;
	public Transform	exit;
	
	public XArmInstructionsWorld() : base()
	{
	}
	
	protected override void OnStart( )
	{
		base.OnStart( );
		Globals.FLURRY_LOGFLURRYCALL("Screen - Instructions");
		OnShowInstructions();
	}
	
	protected void OnShowInstructions( )
	{
		// Each owned skill video hides one matching icon; shinStrike hides two, and palmStrike
		// hides CobraStrikeIcon.
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("armBarChokeAttempt"))
		{
			ArmBarIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("collarTie"))
		{
			CollarTieIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("reverseElbowSmash"))
		{
			ElbowSmashIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("fistChokeAttempt"))
		{
			FistChokeIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("footThrustKick"))
		{
			FootThrustIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("forearmSmash"))
		{
			ForearmSmashIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("hammerFist"))
		{
			HammerFistIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("jab"))
		{
			JabIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("knifeHand"))
		{
			KnifeHandIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("kneeStrike"))
		{
			KneeStrikeIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("shinStrike"))
		{
			ShinStrikeIcon1.active = false;
			ShinStrikeIcon2.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("upperCut"))
		{
			UppercutIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("hook"))
		{
			HookIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("neckCrankChokeAttempt"))
		{
			NeckCrankIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("palmStrike"))
		{
			CobraStrikeIcon.active = false;
		}
		if (Globals.XARM_PLAYER.OwnsSkillVideoByCommandName("cross"))
		{
			CrossIcon.active = false;
		}
		
		mScreen = ScriptableObject.CreateInstance<InstructionsScreen>( );
		// The screen must be constructed with the toolkits before FightMode animates its skip
		// button.
		mScreen.Constructor( new Hashtable( ) { { "toolkits", mToolkits } } );
		mScreen.FightMode();
		
		mInstructionsState = ScriptableObject.CreateInstance<InstructionsState>( );
		mInstructionsState.Constructor( new Hashtable( ) {	{ "screen", mScreen }, 
															{ "actionsController", mActionsController }, 
															{ "videoList", mBaseVideosList } } );
		
		mInstructionsState.onSkip += this.OnSkip;
		// onMainMenu routes to OnBack, the same store transition as the Android back button.
		mInstructionsState.onMainMenu += this.OnBack;
		mStateController.ChangeState( mInstructionsState );
	}
		
	private void OnSkip( )
	{
		// The level is chosen by Globals.GETRANDOMLEVELNAME each time skip is pressed.
		TransitionToWorld( Globals.GETRANDOMLEVELNAME() );
	}

	private void OnBack( )
	{
		TransitionToWorld( "XArmStoreWorld" );
	}
	
	protected override void OnAndroidBackButton( )
	{
		TransitionToWorld( "XArmStoreWorld" );
	}
	
	protected override void ClearStage( )
	{
		InstructionsScreen.animation.Play("InstructionsScreenOut");
		mScreen.Hide( );
	}
}
