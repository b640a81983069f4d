/*
 * Turns the player's touch gestures and device tilt into puppet commands. The screen is split into
 * four quadrant detectors: upper-left, upper-right and lower-right pick attacks, and lower-left
 * holds a block. Attaching and removing handlers forms a small state machine. While waiting, every
 * quadrant listens for a press. A press detaches all press handlers and attaches outcome handlers
 * to that one detector, and any outcome detaches them and turns presses back on, so only one
 * gesture is tracked at a time. OnUpdate must run every frame to drive the detectors and read the
 * accelerometer.
 */
using UnityEngine;
using System.Collections;

public class XArmPlayer_SwipeController : XArmController 
{
	
	protected SwipeDetection mUpperLeftSwipeDetector;
	protected SwipeDetection mUpperRightSwipeDetector;
	protected SwipeDetection mLowerLeftSwipeDetector;
	protected SwipeDetection mLowerRightSwipeDetector;
	
	
	
	protected UIButton mBlockButton;
	protected UIObject mParent;
	protected SwipeDetection[] mSwipers;
	
	/// <summary>
	/// The detector whose attack gesture is in progress. A press sets it, and EnablePresses clears
	/// it. DestroyObject uses it to detach any leftover handlers.
	/// </summary>
	protected SwipeDetection mStartingSwiper;
	protected SwipeDetection mEndingSwiper;
	
	/// <summary>
	/// Rival state step below which a tilt dodge follows the direction of the attack.
	/// </summary>
	protected int mWhatFrameToDoDodge = 24;
	
	/// <summary>
	/// Latched on a tilt dodge so that holding the tilt does not dodge again. It clears once the
	/// tilt comes back near level.
	/// </summary>
	protected bool mTilted;
	
	public XArmPlayer_SwipeController ()
	{
	}// END XArmPlayer_SwipeController.constructor
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		// Example: a 1280 by 720 screen gives four 640 by 360 rectangles. Integer division drops
		// the remainder on odd sizes.
		int lW = Screen.width/2;
		int lH = Screen.height/2;
		
		mSwipers = new SwipeDetection[4];
		
		mUpperLeftSwipeDetector = ScriptableObject.CreateInstance<SwipeDetection>();
		mUpperLeftSwipeDetector.Constructor (new Hashtable());
		mUpperLeftSwipeDetector.swipeRect = new Rect(0,0, lW, lH);
		
		mUpperRightSwipeDetector = ScriptableObject.CreateInstance<SwipeDetection>();
		mUpperRightSwipeDetector.Constructor (new Hashtable());
		mUpperRightSwipeDetector.swipeRect = new Rect(lW,0, lW, lH);
		
		mLowerLeftSwipeDetector = ScriptableObject.CreateInstance<SwipeDetection>();
		mLowerLeftSwipeDetector.Constructor (new Hashtable());
		mLowerLeftSwipeDetector.swipeRect = new Rect(0,lH, lW, lH);
		
		mLowerRightSwipeDetector = ScriptableObject.CreateInstance<SwipeDetection>();
		mLowerRightSwipeDetector.Constructor (new Hashtable());
		mLowerRightSwipeDetector.swipeRect = new Rect(lW,lH, lW, lH);
		
		mSwipers[0] = mUpperLeftSwipeDetector;
		mSwipers[1] = mUpperRightSwipeDetector;
		mSwipers[2] = mLowerLeftSwipeDetector;
		mSwipers[3] = mLowerRightSwipeDetector;
		
		for (int i = 0; i < mSwipers.Length; i ++)
		{
			mSwipers[i].onEditorError += OnError;
		}
		
		EnablePresses ();
		
	}// END Constructor

	/// <summary>
	/// Must detach the same handler pairs that EnablePresses attaches, with the lower-left detector
	/// on the control handler.
	/// </summary>
	protected virtual void DisablePresses ()
	{
		mUpperLeftSwipeDetector.onPress -= OnMoveSwipeDetectorPressed;
		mUpperRightSwipeDetector.onPress -= OnMoveSwipeDetectorPressed;
		mLowerRightSwipeDetector.onPress -= OnMoveSwipeDetectorPressed;
		mLowerLeftSwipeDetector.onPress -= OnControlSwipeDetectorPressed;
	}// END DisablePresses
	
	protected virtual void EnablePresses ()
	{
		mStartingSwiper = null;
		mUpperLeftSwipeDetector.onPress += OnMoveSwipeDetectorPressed;
		mUpperRightSwipeDetector.onPress += OnMoveSwipeDetectorPressed;
		mLowerRightSwipeDetector.onPress += OnMoveSwipeDetectorPressed;
		
		mLowerLeftSwipeDetector.onPress += OnControlSwipeDetectorPressed;
	}// END EnablePressess
	
	/// <summary>
	/// Drops any gesture underway on that detector and returns to the waiting state. Disabling
	/// before enabling keeps each press handler attached only once.
	/// </summary>
	protected virtual void OnError (SwipeTouch s)
	{
		DisableSwipesAndTaps (s.detector);
		
		DisablePresses ();
		DisableControlSwipes ();
		
		
		EnablePresses ();
	}// END OnError
	
	/// <summary>
	/// Only the pressed detector gets the outcome handlers, and every outcome goes to
	/// OnDetectorAction.
	/// </summary>
	protected virtual void OnMoveSwipeDetectorPressed (SwipeTouch s)
	{
		DisablePresses ();
		DisableControlSwipes ();
		
		mStartingSwiper = s.detector;
		
		s.detector.onLeftSwipe += OnDetectorAction;
		s.detector.onRightSwipe += OnDetectorAction;
		s.detector.onUpSwipe += OnDetectorAction;
		s.detector.onDownSwipe += OnDetectorAction;
		s.detector.onTap += OnDetectorAction;
		s.detector.onReleaseOutside += OnDetectorAction;
	}// END OnMoveSwipeDetectorPressed
	
	
	protected virtual void DisableSwipesAndTaps (SwipeDetection s)
	{
		s.onLeftSwipe -= OnDetectorAction;
		s.onRightSwipe -= OnDetectorAction;
		s.onUpSwipe -= OnDetectorAction;
		s.onDownSwipe -= OnDetectorAction;
		s.onTap -= OnDetectorAction;
		s.onReleaseOutside -= OnDetectorAction;	
		
		DisableControlSwipes ();
	}// END DisableSwipesAndTaps
	
	/// <summary>
	/// The detector is reset to the waiting state before the move is dispatched. The lower-left
	/// detector never gets here, because its press attaches the control handlers instead.
	/// </summary>
	protected virtual void OnDetectorAction (SwipeTouch s)
	{
		DisableSwipesAndTaps (s.detector);
		
		EnablePresses ();
		
		if (s.detector == mUpperLeftSwipeDetector)
		{
			OnUpperLeftInteraction (s);
			return;
		}
		
		if (s.detector == mUpperRightSwipeDetector)
		{
			OnUpperRightInteraction (s);
			return;
		}
		
		if (s.detector == mLowerRightSwipeDetector)
		{
			OnLowerRightInteraction (s);
			return;
		}
	
	}
	
	/// <summary>
	/// Block is sent with no blank after it, so the puppet keeps blocking while the finger stays
	/// down. A right swipe turns this into a triceps trap choke, and any other outcome sends blank
	/// to drop the block.
	/// </summary>
	protected virtual void OnControlSwipeDetectorPressed (SwipeTouch s)
	{
		DisablePresses ();
		
		DisableControlSwipes ();
		
		OnSendCommand ("block", false);
		
		s.detector.onRightSwipe += OnControlSwipeDetectorSwipeRight;
		s.detector.onLeftSwipe += OnControlSwipeDetectorReleased;
		s.detector.onUpSwipe += OnControlSwipeDetectorReleased;
		s.detector.onDownSwipe += OnControlSwipeDetectorReleased;
		s.detector.onTap += OnControlSwipeDetectorReleased;
		s.detector.onReleaseOutside += OnControlSwipeDetectorReleased;
	}
	
	protected virtual void OnControlSwipeDetectorSwipeRight (SwipeTouch s)
	{
		DisableControlSwipes ();
		
		OnSendCommand ("tricepsTrapChokeAttempt", true);
		
		EnablePresses ();
	}
	
	protected virtual void OnControlSwipeDetectorReleased (SwipeTouch s)
	{
		DisableControlSwipes ();
		OnSendCommand ("blank", false);
		EnablePresses ();
	}
	
	/// <summary>
	/// Detaches the lower-left outcome handlers. Several paths call it before a new gesture starts.
	/// </summary>
	protected virtual void DisableControlSwipes ()
	{
		mLowerLeftSwipeDetector.onRightSwipe -= OnControlSwipeDetectorSwipeRight;
		mLowerLeftSwipeDetector.onLeftSwipe -= OnControlSwipeDetectorReleased;
		mLowerLeftSwipeDetector.onUpSwipe -= OnControlSwipeDetectorReleased;
		mLowerLeftSwipeDetector.onDownSwipe -= OnControlSwipeDetectorReleased;
		mLowerLeftSwipeDetector.onTap -= OnControlSwipeDetectorReleased;
		mLowerLeftSwipeDetector.onReleaseOutside -= OnControlSwipeDetectorReleased;
		
	}
	
	
	
	/// <summary>
	/// Returns the first detector, in mSwipers order, whose ContainsTouch accepts the touch, or
	/// null when none does.
	/// </summary>
	private SwipeDetection GetDetectorFromSwipeTouch (SwipeTouch s)
	{
		for (int i = 0; i < mSwipers.Length; i ++)
		{
			if (mSwipers[i].ContainsTouch (s))
			{
				return mSwipers[i];
			}		
		}
		
		return null;
	}// END GetDetectorFromSwipeTouch
	
	public void OnUpperLeftInteraction (SwipeTouch s)
	{
		
		switch (s.finalAction)
		{
		case SwipeTouch.ACTION_SWIPEUP: OnSendCommand("skyScraper", true); break;
		case SwipeTouch.ACTION_SWIPEDOWN: OnSendCommand ("hammerFist", true); break;
		case SwipeTouch.ACTION_SWIPELEFT: OnSendCommand ("hook", true); break;
		case SwipeTouch.ACTION_SWIPERIGHT: OnSendCommand ("reverseElbowSmash", true); break;
		case SwipeTouch.ACTION_TAP: OnSendCommand ("upperCut", true); break;
		// On a release outside, the detector found for the touch picks the move: lower-left gives
		// a fist choke, lower-right gives an arm bar choke, and the upper quadrants give nothing.
		case SwipeTouch.ACTION_SWIPERELEASEOUTSIDE:
			
			SwipeDetection lSwipeDetection = GetDetectorFromSwipeTouch (s);
			if (lSwipeDetection == mUpperLeftSwipeDetector) {return; }
			if (lSwipeDetection == mUpperRightSwipeDetector) { return; }
			if (lSwipeDetection == mLowerLeftSwipeDetector ) { OnSendCommand ("fistChokeAttempt", true); return; }
			if (lSwipeDetection == mLowerRightSwipeDetector) { OnSendCommand ("armBarChokeAttempt", true); return; }
			
			break;
		}
	}// END OnUpperLeftInteraction
	
	public virtual void OnUpperRightInteraction (SwipeTouch s)
	{
		switch (s.finalAction)
		{
		case SwipeTouch.ACTION_SWIPEUP: OnSendCommand("palmStrike", true); break;
		case SwipeTouch.ACTION_SWIPEDOWN: OnSendCommand ("forearmSmash", true); break;
		case SwipeTouch.ACTION_SWIPELEFT: OnSendCommand ("knifeHand", true); break;
		case SwipeTouch.ACTION_SWIPERIGHT: OnSendCommand ("cross", true); break;
		case SwipeTouch.ACTION_TAP: OnSendCommand ("jab", true); break;
		case SwipeTouch.ACTION_SWIPERELEASEOUTSIDE: 
			
			
			// Every quadrant case returns with no command, so a release outside from this quadrant
			// only logs the detector.
			SwipeDetection lSwipeDetection = GetDetectorFromSwipeTouch (s);
			Debug.Log (lSwipeDetection);
			if (lSwipeDetection == mUpperLeftSwipeDetector) {return; }
			if (lSwipeDetection == mUpperRightSwipeDetector) { return; }
			if (lSwipeDetection == mLowerLeftSwipeDetector ) { return; }
			if (lSwipeDetection == mLowerRightSwipeDetector) { return; }
			break;
		
		
		}
	}// END OnUpperRightInteraction
	
	public virtual void OnLowerRightInteraction (SwipeTouch s)
	{
		switch (s.finalAction)
		{
		case SwipeTouch.ACTION_SWIPEUP: OnSendCommand("kneeStrike", true); break;
		case SwipeTouch.ACTION_SWIPEDOWN: OnSendCommand ("backFist", true); break;
		case SwipeTouch.ACTION_SWIPELEFT: OnSendCommand ("collarTie", true); break;
		case SwipeTouch.ACTION_SWIPERIGHT: OnSendCommand ("footThrustKick", true); break;
		case SwipeTouch.ACTION_TAP: OnSendCommand ("shinStrike", true); break;
		case SwipeTouch.ACTION_SWIPERELEASEOUTSIDE: 
			
			SwipeDetection lSwipeDetection = GetDetectorFromSwipeTouch (s);
			
			// The pin attempt is sent with no blank after it, unlike the other moves here.
			if (lSwipeDetection == mUpperLeftSwipeDetector) { OnSendCommand ("pinAttempt", false); return; }
			if (lSwipeDetection == mLowerLeftSwipeDetector ) { OnSendCommand ("neckCrankChokeAttempt", true); return; }
			
			break;
		
		}
	}// END OnLowerRightInteraction
	
	/// <summary>
	/// Most moves pass true. Block and pin attempt pass false.
	/// </summary>
	protected virtual void OnSendCommand (string aCommand, bool aFollowUpWithBlank)
	{
		mPuppet.Command (aCommand);
		if (aFollowUpWithBlank) { mPuppet.Command ("blank"); }
	}// END OnSendCommand
	
	public override void OnUpdate ()
	{
		mUpperRightSwipeDetector.OnUpdate ();
		mUpperLeftSwipeDetector.OnUpdate ();
		mLowerLeftSwipeDetector.OnUpdate ();
		mLowerRightSwipeDetector.OnUpdate ();
		
		float lYAxis = Input.acceleration.y;
		
		// A dodge needs the puppet to be idle and the tilt to pass 0.4 on the y axis. mTilted then
		// stays set until the tilt drops below 0.3, so a tilt wobbling between the two limits does
		// not dodge again.
		if (!mTilted && mPuppet.currentState.stateType == XArmPuppetState.STATE_IDLE &&
			Mathf.Abs(lYAxis) > 0.4f)
		{
			mTilted = true;
			
			// Example: if the rival is attacking at step 10, which is under 24, with a backhand
			// attack, the puppet sends dodgeLeft. At step 30, or in any other state, it sends a
			// plain dodge.
			if (mOpponent.stateStep< mWhatFrameToDoDodge && mOpponent.currentState.stateType == XArmPuppetState.STATE_ATTACKING )
			{
				XArmAttackState lXArmAttack = (XArmAttackState)mOpponent.currentState;
				
				if ( lXArmAttack.direction == XArmFrame_Attack.DIRECTION_BACKHAND)
				{
					OnSendCommand ("dodgeLeft", true);
				}
				else
				if ( lXArmAttack.direction == XArmFrame_Attack.DIRECTION_FOREHAND)
				{
					OnSendCommand ("dodgeRiht", true);
				}
				else
				{
					OnSendCommand ("dodge", true);
				}
				
			}
			else
			{
				OnSendCommand ("dodge", true);
			}
		}
		
		if (mTilted && Mathf.Abs(lYAxis) < 0.3f)
		{
			mTilted = false;	
		}
	}// END OnUpdate 
	
	
	
	public override void DestroyObject ()
	{
		base.DestroyObject ();
		mUpperLeftSwipeDetector.DestroyObject ();
		mUpperRightSwipeDetector.DestroyObject ();
		mLowerLeftSwipeDetector.DestroyObject ();
		mLowerRightSwipeDetector.DestroyObject ();
		
		DisablePresses ();
		
		// mStartingSwiper is only set while an attack gesture is in progress, so its outcome
		// handlers are detached only in that case.
		if (mStartingSwiper) { DisableSwipesAndTaps (mStartingSwiper); }
	}// END DestroyObject
}// END XArmPlayer_SwipeController
