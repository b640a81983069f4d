/*
 * Plays the knockout. The fighter whose health is zero is replaced by a ragdoll copy in its pose,
 * pushed by a force that depends on the direction of the last attack it received, and followed by
 * the camera. Game time runs at 30% until a short timer restores it and makes the winner play
 * "win"; a longer timer then raises onTkoComplete. Execute keeps stepping the camera and moves its
 * offset with the ragdoll head on each step.
 */
using System.Collections;
using UnityEngine;

public class GameplayWorldTKOState : GameplayStateBaseState
{
	public event EmptyDelegate onTkoComplete;
	public delegate void EmptyDelegate();
	
	protected XArmPuppet tkoPuppet;
	protected XArmPuppet livePuppet;
	protected XArmAdvancedRagdoll mAdvancedRagdoll;
	protected GameObject mRagdollGameobject;
	protected Rigidbody mTable;
	protected XArmFrame_Attack	mAttack;
	
	CameraState_FollowTarget mCameraState;
	public GameplayWorldTKOState( ) : base( )
	{
		
	}
	
	public override void Constructor( Hashtable aObject)
	{
		base.Constructor( aObject );
		
		// The left puppet is the knocked-out one when its health is 0; in every other case the
		// right puppet is taken as knocked out.
		if (mLeftPuppet.health == 0)
		{
			tkoPuppet = mLeftPuppet;
			livePuppet = mRightPuppet;
			mAttack = mLeftPuppet.lastReceivedAttack;
		}
		else
		{
			tkoPuppet = mRightPuppet;
			livePuppet = mLeftPuppet;
			mAttack = mRightPuppet.lastReceivedAttack;
		}
		
		mTable = (Rigidbody)aObject["table"];
	}
	
	public override void Enter( )
	{
		
		Time.timeScale = .3f;
		mRagdollGameobject = (GameObject)Instantiate(XArmPlayersFighter.GETBASEFIGHTERRAGDOLL( tkoPuppet.fighterInformation.basemodel ), 
			tkoPuppet.transform.position,
			tkoPuppet.transform.rotation);
		
		mAdvancedRagdoll = mRagdollGameobject.GetComponent<XArmAdvancedRagdoll>( ) ;
		// Copies the puppet's pose into the ragdoll before the puppet is hidden below, so the
		// ragdoll starts where the fighter stood.
		mAdvancedRagdoll.SynchRagdollIn( tkoPuppet.transform );
		Vector3 camPos = mAdvancedRagdoll.head.position + new Vector3(0f, 1.5f,0f);
		camPos.z = -3f;
		// The camera targets the ragdoll head from 1.5 units above it at z -3; Execute later keeps
		// the offset at z -2.
		mCameraState = mGameCamera.TargetCamera( mAdvancedRagdoll.head, camPos );
		mCameraState.positionSpeed = .1f;
		mCameraState.rotationSpeed = .1f;
		mCameraState.zoom = 65f;
		
		Vector3 force = new Vector3(0f, 0f, 0f);
		
		// With no recorded attack the ragdoll gets no push.
		if (mAttack == null)
		{
			force = new Vector3(0f, 0f, 0f);
		}
		else
		{
			switch (mAttack.attackDirection)
			{
			case XArmFrame_Attack.DIRECTION_FOREHAND:
				Debug.Log("FOREHAND");
				// Example with livePuppet.direction 1: forehand gives (100, 20, -500), backhand
				// flips z to +500, straight pushes along x with -500, and top and neck both push
				// down with -500 on y.
				force = new Vector3(100f, 20f, -500 * livePuppet.direction);
				break;			
			case XArmFrame_Attack.DIRECTION_STRAIGHT:
				Debug.Log("STRAIGHT");
				force = new Vector3(-500 * livePuppet.direction, 20f, 50f);
				break;			
			case XArmFrame_Attack.DIRECTION_BACKHAND:
				Debug.Log("Backhand");
				force = new Vector3(100f, 20f, 500 * livePuppet.direction);
				break;
			case XArmFrame_Attack.DIRECTION_TOP:
				Debug.Log("Top");
				force = new Vector3(10, -500, 50f);
				break;		
			case XArmFrame_Attack.DIRECTION_NECK:
				Debug.Log("Top");
				force = new Vector3(10, -500, 50f);
				break;					
			}
		}
		
		mAdvancedRagdoll.AddLocalVelocityToHead( force );
		// Hides the original fighter so only the ragdoll is seen.
		tkoPuppet.gameObject.SetActiveRecursively( false );
		
		// The 120 timer ends the state; the 30 timer below ends the slow motion earlier.
		TimerAction timer = TimerAction.GETTIMER( 120, mActionsController );
		timer.onExit += this.OnEnoughRagdoll;
		
		TimerAction Stimer = TimerAction.GETTIMER( 30, mActionsController );
		Stimer.onExit += this.OnSlowMoComplete;
	}

	void OnSlowMoComplete( IUpdateable u )
	{
		// Restores normal time, then sends the winner blank and resetState before "win".
		Time.timeScale = 1;
		livePuppet.Command("blank");
		livePuppet.Command("resetState");
		livePuppet.Command("win");
	}
	
	void OnEnoughRagdoll( IUpdateable u )
	{
		if( onTkoComplete != null )
		{
			onTkoComplete();
		}
	}
	
	public override void Execute( int aStep )
	{
		base.Execute( aStep );
		
		// The camera is stepped from here so it keeps tracking the ragdoll while this state runs.
		mGameCamera.Execute( aStep );
		Vector3 camPos = mAdvancedRagdoll.head.position + new Vector3(0f, 1.5f,0f);
		camPos.z = -2f;
		mCameraState.offset = camPos;
	}
	
	public override void Exit( )
	{
		base.Exit ( );
	}
}
