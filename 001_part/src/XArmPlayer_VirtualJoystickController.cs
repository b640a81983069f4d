/*
 * Turns phone tilt and on-screen button input into puppet commands each update. Constructor needs
 * a controls entry in the table and seeds a 50-slot history of BLANK codes. OnUpdate checks tilt
 * first and returns if a dodge fires; otherwise holding left blocks, direction plus a button picks
 * one attack, and no input sends blank. Presses go into the rolling history, and a collapsed copy
 * of it is rebuilt every update.
 */
using System.Collections;
using UnityEngine;

public class XArmPlayer_VirtualJoystickController : XArmController
{
	#region Constants
	/// <summary>
	/// Codes logged in the press history; BLANK marks a frame with block or no input.
	/// </summary>
	protected const int BLANK = 0;
	protected const int BUTTON_KICK = 1;
	protected const int BUTTON_WRESTLE = 2;
	protected const int BUTTON_PUNCH = 3;
	protected const int BUTTON_SPECIAL = 4;
	protected const int DPAD_UP = 5;
	protected const int DPAD_DOWN = 6;
	protected const int DPAD_LEFT = 7;
	protected const int DPAD_RIGHT = 8;
	#endregion
	protected XArmButtonControls mInput;
	
	protected ArrayList mCommandList;
	protected ArrayList mReducedCommandList;
	protected int mMultiInputTimer;
	protected bool mTilted;
	/// <summary>
	/// History length cap, and also the number of BLANK entries seeded at reset.
	/// </summary>
	protected int mMaxCommandLength = 50;
	/// <summary>
	/// The dodge picks a side only when the opponent's attack state step is below this.
	/// </summary>
	protected int mWhatFrameToDoDodge = 24;
	
	#region Constructor
	public XArmPlayer_VirtualJoystickController () : base()
	{ 
		
	}
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		mInput = (XArmButtonControls)aObject["controls"];
		ResetCommandList();
	}
	#endregion
	
	#region Input
	/// <summary>
	/// Keeps the history a fixed-size window: since it starts full, every add drops the oldest
	/// entry, so Count stays at 50.
	/// </summary>
	private void AddPressToCommandList(int aKeyCode)
	{
		mCommandList.Add(aKeyCode);
		if(mCommandList.Count > mMaxCommandLength)
		{
			mCommandList.RemoveAt(0);
		}		
	}
	
	/// <summary>
	/// Sends straight to the puppet; with aFollowUpWithBlank a blank command follows at once.
	/// </summary>
	protected virtual void OnSendCommand(string aCommand, bool aFollowUpWithBlank)
	{
		mPuppet.Command(aCommand);
		if(aFollowUpWithBlank)
			mPuppet.Command("blank");
	}
	#endregion

	#region Manifold methods
	public override void OnUpdate ()
	{
		// check out phone to see if we need to do a dodge move
		base.OnUpdate ();
		float curTilt = Input.acceleration.y;
		if(mTilted == false)
		{
			// Fires only from idle with tilt past 0.4 either way; mTilted then blocks repeats
			// until tilt drops under 0.3, so hovering near the threshold does not re-trigger.
			if(mPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE && Mathf.Abs(curTilt) > 0.4f)
			{
				mTilted = true;
				// Against an opponent attack still under 24 steps, backhand gets dodgeLeft,
				// forehand the right-side dodge, anything else a plain dodge.
				if(mOpponent.stateStep < mWhatFrameToDoDodge && mOpponent.currentState.stateType == XArmPuppetState.STATE_ATTACKING )
				{
					XArmAttackState attackState = (XArmAttackState) mOpponent.currentState;
					if(attackState.direction == XArmFrame_Attack.DIRECTION_BACKHAND)
					{
						OnSendCommand("dodgeLeft", true);
					}
					else if(attackState.direction == XArmFrame_Attack.DIRECTION_FOREHAND)
					{
						OnSendCommand("dodgeRiht", true);
					}
					else
					{
						OnSendCommand("dodge", true);
					}
				}
				else
				{
					OnSendCommand("dodge", true);
				}
				// Returning skips button handling on the frame the dodge fires.
				return;
			}		
		}else{
			if(Mathf.Abs(curTilt) < 0.3f)
			{
				mTilted = false;
			}
		}
		
		// Collapses runs of the same code, e.g. history [0,0,3,3,0] becomes [0,3,0]; starting at
		// -99 ensures the first entry is kept.
		mReducedCommandList = new ArrayList();
		int prevInput = -99;
		for(int i = 0; i < mCommandList.Count; i++)
		{
			int curInput = (int)mCommandList[i];
			if(prevInput != curInput)
			{
				prevInput = (int)mCommandList[i];
				mReducedCommandList.Add(prevInput);
			}
		}
		
		int directionIn = mInput.joystickDirection4;
		// Left takes precedence over every button and blocks, logging BLANK.
		if(directionIn == XArmButtonControls.DIRECTION_LEFT )
		{
			SendCommand("block");
			AddPressToCommandList(BLANK);
			return;
		}
		if (mInput.anyInput)
		{						
			switch(directionIn)
			{
				case XArmButtonControls.DIRECTION_ZERO: 
					// Within a direction, punch wins over wrestle, then special, then kick;
					// wrestle commands are not logged to the history.
					if(mInput.punch)
					{
						SendCommand("jab");
						AddPressToCommandList(BUTTON_PUNCH);
					}		
					else if(mInput.wrestle)
					{
						SendCommand("pinAttempt");
					}
					else if(mInput.special)
					{
						SendCommand("palmStrike");
						AddPressToCommandList(BUTTON_SPECIAL);
					}
					else if(mInput.kick)
					{
						SendCommand("footThrustKick");
						AddPressToCommandList(BUTTON_KICK);
					}
					break;
				case XArmButtonControls.DIRECTION_RIGHT: 
					if(mInput.punch)
					{
						SendCommand("knifeHand");
						AddPressToCommandList(BUTTON_PUNCH);
					}		
					else if(mInput.wrestle)
					{
						SendCommand("tricepsTrapChokeAttempt");
					}
					else if(mInput.special)
					{
						SendCommand("collarTie");
						AddPressToCommandList(BUTTON_SPECIAL);
					}
					else if(mInput.kick)
					{
						SendCommand("shinStrike");
						AddPressToCommandList(BUTTON_KICK);
					}
					break;
				case XArmButtonControls.DIRECTION_UP: 
					if(mInput.punch)
					{
						SendCommand("upperCut");
						AddPressToCommandList(BUTTON_PUNCH);
					}		
					else if(mInput.wrestle)
					{
						SendCommand("armBarChokeAttempt");
					}
					else if(mInput.special)
					{
						SendCommand("hammerFist");
						AddPressToCommandList(BUTTON_SPECIAL);
					}
					else if(mInput.kick)
					{
						SendCommand("shinStrike");
						AddPressToCommandList(BUTTON_KICK);
					}
					break;
				case XArmButtonControls.DIRECTION_DOWN: 
					if(mInput.punch)
					{
						SendCommand("forearmSmash");
						AddPressToCommandList(BUTTON_PUNCH);
					}		
					else if(mInput.wrestle)
					{
						SendCommand("fistChokeAttempt");
					}
					else if(mInput.special)
					{
						SendCommand("reverseElbowSmash");
						AddPressToCommandList(BUTTON_SPECIAL);
					}
					else if(mInput.kick)
					{
						SendCommand("kneeStrike");
						AddPressToCommandList(BUTTON_KICK);
					}
					break;
				}
			}else{
				// No input resets the multi-input timer and logs BLANK as well as sending blank.
				mMultiInputTimer = 0;
				AddPressToCommandList(BLANK);
				SendCommand("blank");
			}
	}
	#endregion
	
	/// <summary>
	/// Pre-fills with BLANK so the history always holds exactly mMaxCommandLength entries.
	/// </summary>
	private void ResetCommandList()
	{
		mCommandList = new ArrayList();
		for(int i = 0; i < mMaxCommandLength; i++)
		{
			mCommandList.Add(BLANK);
		}
	}
}
