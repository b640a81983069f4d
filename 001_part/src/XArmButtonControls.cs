/*
 * Builds the on-screen fight controls: four action buttons in a diamond under a shared parent,
 * plus a directional joystick, all sized from the screen width. Releasing a button raises its
 * public event and then plays a short squash animation on it. Joystick input is polled, either raw
 * or snapped to eight or four direction codes, and the punch, kick, wrestle and special properties
 * also accept keys. The hidden and enabled setters pass their value to each child control, and
 * DestroyObject unhooks the handlers, stops animations and then destroys the controls.
 */
using System.Collections;
using UnityEngine;
using Easing;

public class XArmButtonControls : XArmUIObject
{
	/// <summary>
	/// Codes returned by joystickDirection8 and joystickDirection4: 0 means no deflection, and 1 to
	/// 8 step counter-clockwise from right in 45-degree turns.
	/// </summary>
	public const int DIRECTION_ZERO = 0;
	public const int DIRECTION_RIGHT = 1;
	public const int DIRECTION_RIGHTUP = 2;
	public const int DIRECTION_UP = 3;
	public const int DIRECTION_LEFTUP = 4;
	public const int DIRECTION_LEFT = 5;
	public const int DIRECTION_LEFTDOWN = 6;
	public const int DIRECTION_DOWN = 7;
	public const int DIRECTION_RIGHTDOWN = 8;
	
	public delegate void ButtonDelegate();	
	
	protected UIButton mWrestleButton;
	protected UIButton mPunchButton;
	protected UIButton mKickButton;
	protected UIButton mSpecialButton;
	protected UIButton mPinButton;
	protected UIJoystick mLeftJoystick;
	protected float mAngle;
	protected UIObject mButtonsParent;
	protected float mScaleOffset;
	
	public event ButtonDelegate onWrestleButton;
	public event ButtonDelegate onPunchButton;
	public event ButtonDelegate onSpecialButton;
	public event ButtonDelegate onKickButton;
	public event ButtonDelegate onPinButton;
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		mToolkit = (UIToolkit)aObject["toolkit"];
		
		// Base scale of every button, and the scale FightButtonAnimation starts from.
		mScaleOffset = 1.3f;
		
		mEnabled = true;
		
		mParent = new UIObject();
		mButtonsParent = new UIObject();
		
		mWrestleButton = UIButton.create(mToolkit, "BTTN_Wrestle_UP.png","BTTN_Wrestle_DOWN.png", 0,0);
		mWrestleButton.centerize();
		mWrestleButton.parentUIObject = mButtonsParent;
		mWrestleButton.localScale = new Vector3(mScaleOffset,mScaleOffset,mScaleOffset);
		// The buttons sit around the parent's origin: wrestle below and punch above by height/1.1,
		// special to the right and kick to the left by width/0.8.
		mWrestleButton.localPosition = new Vector3(0, (-mWrestleButton.height/1.1f),0);
		
		mPunchButton = UIButton.create(mToolkit, "BTTN_Punch_UP.png","BTTN_Punch_DOWN.png",0,0);
		mPunchButton.centerize();
		mPunchButton.parentUIObject = mButtonsParent;
		mPunchButton.localScale = new Vector3(mScaleOffset,mScaleOffset,mScaleOffset);
		mPunchButton.localPosition = new Vector3(0, (mPunchButton.height/1.1f) , 0);
		
		mSpecialButton = UIButton.create(mToolkit, "BTTN_Special_UP.png","BTTN_Special_DOWN.png", 0, 0);
		mSpecialButton.centerize();
		mSpecialButton.parentUIObject = mButtonsParent;
		mSpecialButton.localScale = new Vector3(mScaleOffset,mScaleOffset,mScaleOffset);
		mSpecialButton.localPosition = new Vector3((mSpecialButton.width/0.8f), 0,0);
		
		mKickButton = UIButton.create(mToolkit, "BTTN_Kick_UP.png","BTTN_Kick_DOWN.png",0,0);
		mKickButton.centerize();
		mKickButton.parentUIObject = mButtonsParent;
		mKickButton.localScale = new Vector3(mScaleOffset,mScaleOffset,mScaleOffset);
		mKickButton.localPosition = new Vector3((-mKickButton.width/.8f) , 0,0);
		
		mWrestleButton.onTouchUpInside += OnWrestlePressed;
		mPunchButton.onTouchUpInside += OnPunchPressed;
		mSpecialButton.onTouchUpInside += OnSpecialPressed;
		// The kick button fires onKickButton through OnKickPressed; the pin button is never
		// created, so OnPinButton is not wired here.
		mKickButton.onTouchUpInside += OnKickPressed;
		
		mLeftJoystick = UIJoystick.create(mToolkit,"dPad.png",new Rect(0,0,512,512),0,0);
		mLeftJoystick.deadZone = new Vector2(.1f*UI.instance.hdMultiplier, .1f*UI.instance.hdMultiplier);
		mLeftJoystick.maxJoystickMovement = 70*UI.instance.hdMultiplier;
		mLeftJoystick.setJoystickHighlightedFilename("dPad.png");
		mLeftJoystick.addBackgroundSprite("dPadBackground.png");
		
		// Ratio of screen width to 520*hdMultiplier; with hdMultiplier 1, a 1040-wide screen gives
		// 2 and a 480-wide screen about 0.92.
		float scaleForRetina = (float)Screen.width/(520*UI.instance.hdMultiplier);
		if(scaleForRetina > 1)
		{
			mLeftJoystick.localScale = new Vector3(scaleForRetina,scaleForRetina,0);
		}
		// Places the stick 84*hdMultiplier*ratio in from the left edge and up from the bottom,
		// with -Screen.height as the bottom in these coordinates.
		mLeftJoystick.localPosition = new Vector3(84*UI.instance.hdMultiplier*scaleForRetina, -Screen.height+84*UI.instance.hdMultiplier*scaleForRetina,0);
		
		// This runs without the >1 check, so a ratio below 1 also shrinks the joystick.
		mLeftJoystick.localScale = new Vector3(scaleForRetina,scaleForRetina,0);
		
		
		mButtonsParent.localScale = new Vector3(scaleForRetina,scaleForRetina,0);
		// Anchors the group to the right: x is screen width minus half the kick-to-special span
		// times the ratio, minus one special-button width. y is 80*hdMultiplier*ratio above the
		// bottom.
		mButtonsParent.position = new Vector3(Screen.width - (Mathf.Abs(mKickButton.position.x-mSpecialButton.position.x)/2.0f*scaleForRetina + mSpecialButton.width) , -Screen.height + 80*UI.instance.hdMultiplier*scaleForRetina, 0);
		
	}
	
	/// <summary>
	/// Scales the pressed button from mScaleOffset down to 0.9 over 0.2 with sinusoidal easing, and
	/// autoreverse runs it back afterwards.
	/// </summary>
	protected void FightButtonAnimation(UIButton sender)
	{
		UIAnimation anim = sender.scaleFromTo(.2f,new Vector3(mScaleOffset,mScaleOffset,mScaleOffset),new Vector3(0.9f,0.9f,1),Sinusoidal.easeInOut);				
		anim.autoreverse = true;
	}
	
	public Vector2 joystickPosition
	{
		get
		{
			return mLeftJoystick.joystickPosition;
		}
	}
	
	/// <summary>
	/// Atan2 gives -180 to 180 degrees. Right covers 30 either side of 0, the diagonals have
	/// 30-degree bands, and up, down and left have 60-degree bands. Example: (0.5, 0.5) is 45,
	/// RIGHTUP; (-1, 0) is 180, LEFT. Only an exact zero vector returns DIRECTION_ZERO early. Each
	/// call overwrites mAngle.
	/// </summary>
	public int joystickDirection8
	{
		get
		{
			if(mLeftJoystick.joystickPosition.magnitude == 0)
				return DIRECTION_ZERO;
			
			mAngle = (Mathf.Atan2(mLeftJoystick.joystickPosition.y, mLeftJoystick.joystickPosition.x) * 180 / Mathf.PI);
			if(  (mAngle>=0 && mAngle<30 || mAngle > -30 && mAngle < 0)  )
			{
				return DIRECTION_RIGHT;
			}
			if ( mAngle >= 30 && mAngle < 60)
			{
				return DIRECTION_RIGHTUP;
			}
			if ( mAngle >= 60&& mAngle < 120 )
			{
				return DIRECTION_UP;
			}
			if( mAngle >= 120 && mAngle < 150)
			{
				return DIRECTION_LEFTUP;
			}
			if( (mAngle >= 150 && mAngle <=180) || (mAngle>= -180 && mAngle <= -150)  )
			{
				return DIRECTION_LEFT;
			}
			if( mAngle>= -150 && mAngle < -120)
			{
				return DIRECTION_LEFTDOWN;
			}
			if(mAngle >= -120 && mAngle < -60)
			{
				return DIRECTION_DOWN;
			}
			if( mAngle >= -60 && mAngle <= -30)
			{
				return DIRECTION_RIGHTDOWN;
			}
			return DIRECTION_ZERO;
		}
	}
	
	/// <summary>
	/// Four 90-degree sectors centred on the axes; at the edges, 45 goes to UP, 135 and -135 to
	/// LEFT and -45 to DOWN. Example: (0.3, -0.4) gives about -53 degrees, DOWN.
	/// </summary>
	public int joystickDirection4
	{
		get
		{
			if(mLeftJoystick.joystickPosition.magnitude == 0)
				return DIRECTION_ZERO;
			
			mAngle = (Mathf.Atan2(mLeftJoystick.joystickPosition.y, mLeftJoystick.joystickPosition.x) * 180 / Mathf.PI);
			if(  (mAngle>=0 && mAngle < 45 || mAngle > -45 && mAngle < 0)  )
			{
				return DIRECTION_RIGHT;
			}
			if ( mAngle >= 45 && mAngle < 135)
			{
				return DIRECTION_UP;
			}
			if( (mAngle >= 135 && mAngle <=180) || (mAngle>= -180 && mAngle <= -135)  )
			{
				return DIRECTION_LEFT;
			}
			if(mAngle >= -135 && mAngle <= -45)
			{
				return DIRECTION_DOWN;
			}
			return DIRECTION_ZERO;
		}
	}
	
	/// <summary>
	/// Raises onWrestleButton only when it has a subscriber, then animates the released button; the
	/// other press handlers keep this order.
	/// </summary>
	public void OnWrestlePressed(UIButton u)
	{
		if(onWrestleButton != null)
		{
			onWrestleButton();
		}
		FightButtonAnimation(u);
	}
	
	
	public void OnPunchPressed(UIButton u)
	{
		if(onPunchButton != null)
		{
			onPunchButton();
		}
		FightButtonAnimation(u);
	}

	
	public void OnSpecialPressed(UIButton u)
	{
		if(onSpecialButton != null)
		{
			onSpecialButton();
		}
		FightButtonAnimation(u);	
	}
	
	public void OnKickPressed(UIButton u)
	{
		if(onKickButton != null)
		{
			onKickButton();
		}
		FightButtonAnimation(u);
	}
	
	public void OnPinButton(UIButton u)
	{
		if(onPinButton != null)
		{
			onPinButton();
		}
		FightButtonAnimation(u);
	}	
	
	/// <summary>
	/// True while any of the four buttons is highlighted, or on a frame where a key went down;
	/// neither the joystick nor pin is checked.
	/// </summary>
	public bool anyInput 
	{	
		get 
		{
			if(mKickButton.highlighted)
			{
				return true;
			}
			if(mPunchButton.highlighted)
			{
				return true;
			}
			if(mWrestleButton.highlighted)
			{
				return true;
			}
			if(mSpecialButton.highlighted)
			{
				return true;
			}
			if(Input.anyKeyDown)
			{
				return true;
			}
			return false;			
		}
	}
	
	/// <summary>
	/// Held state: true every frame the punch button is highlighted or W is held. kick, wrestle and
	/// special do the same with A, S and D.
	/// </summary>
	public bool punch
	{
		get
		{
			if(mPunchButton.highlighted)
				return true;
			if(Input.GetKey(KeyCode.W))
				return true;
			return false;
		}
	}
	
	public bool kick
	{
		get
		{
			if(mKickButton.highlighted)
				return true;
			if(Input.GetKey(KeyCode.A))
				return true;
			return false;
		}
	}
	
	public bool wrestle
	{
		get
		{
			if(mWrestleButton.highlighted)
				return true;
			if(Input.GetKey(KeyCode.S))
				return true;
			return false;
		}
	}
	
	public bool special
	{
		get
		{
			if(mSpecialButton.highlighted)
				return true;
			if(Input.GetKey(KeyCode.D))
				return true;
			return false;
		}
	}
	
	/// <summary>
	/// Always false; no button or key feeds it.
	/// </summary>
	public bool pin
	{
		get
		{
			return false;
		}
	}
	
	/// <summary>
	/// Setting this also sets hidden on the four buttons and the joystick; the getter returns only
	/// the base value.
	/// </summary>
	public override bool hidden
	{
		get
		{
			return base.hidden;
		}
		set
		{
			base.hidden = value;
			mWrestleButton.hidden = value;
			mKickButton.hidden = value;
			mSpecialButton.hidden = value;
			mPunchButton.hidden = value;
			mLeftJoystick.hidden = value;
		}
	}
	
	
	/// <summary>
	/// Turns off touch on the buttons and joystick without hiding them; keys read by punch, kick,
	/// wrestle and special still count.
	/// </summary>
	public override bool enabled
	{
		get
		{
			return base.enabled;
		}
		set
		{
			base.enabled = value;
			mWrestleButton.touchEnabled = value;
			mKickButton.touchEnabled = value;
			mSpecialButton.touchEnabled = value;
			mPunchButton.touchEnabled = value;
			mLeftJoystick.touchEnabled = value;
		}
	}
	
	
	/// <summary>
	/// Handlers are removed and running animations stopped before each control is destroyed.
	/// </summary>
	public override void DestroyObject ()
	{
		base.DestroyObject ();
		mWrestleButton.onTouchUpInside -= OnWrestlePressed;
		mPunchButton.onTouchUpInside -= OnPunchPressed;
		mSpecialButton.onTouchUpInside -= OnSpecialPressed;
		mKickButton.onTouchUpInside -= OnKickPressed;
		UIAnimation.stopAllAnimationsForObject(mWrestleButton);
		UIAnimation.stopAllAnimationsForObject(mKickButton);
		UIAnimation.stopAllAnimationsForObject(mSpecialButton);
		UIAnimation.stopAllAnimationsForObject(mPunchButton);
		UIAnimation.stopAllAnimationsForObject(mLeftJoystick);
		mWrestleButton.destroy();
		mKickButton.destroy();
		mSpecialButton.destroy();
		mPunchButton.destroy();
		mLeftJoystick.destroy();
	}
}
