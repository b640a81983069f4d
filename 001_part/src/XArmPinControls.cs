/*
 * Shows two on-screen pin buttons, a looping "press rapidly" sprite and a pin progress bar. Button
 * releases are forwarded as onRedButton and onBlueButton events, while the red, blue and anyInput
 * properties poll button highlight state together with the keyboard.
 */
using UnityEngine;
using System.Collections;

public class XArmPinControls : UpdateableObject
{
	public delegate void ButtonDelegate();
	public event ButtonDelegate onRedButton;
	public event ButtonDelegate onBlueButton;
	
	protected UIButton mRedButton;
	protected UIButton mBlueButton;
	protected UIToolkit mToolkit;
	protected UIObject mParent;
	protected bool mEnabled;
	protected float mAngle;
	
	protected UISprite mPinButtonsAnimation;
	protected UIProgressBar mPinBar;
	
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		mToolkit = (UIToolkit)aObject["toolkit"];
		// Scales the buttons to the screen width: 960 pixels with hdMultiplier 2 gives 1.
		float scale=(float)Screen.width/(480*UI.instance.hdMultiplier);
		
		mEnabled = true;
		
		mParent = new UIObject();
		mRedButton = UIButton.create(mToolkit,"BTTN_PinL_UP.png","BTTN_PinL_DOWN.png",0,0);
		mRedButton.centerize();
		mRedButton.parentUIObject = mParent;
		mRedButton.localScale = new Vector3(scale,scale,scale);
		// Both buttons are centred and mirrored about mParent's origin, one button width in from
		// each screen edge.
		mRedButton.localPosition = new Vector3(-Screen.width / 2  + mRedButton.width*scale, 0, 0);
	
		mBlueButton = UIButton.create(mToolkit,"BTTN_PinR_UP.png","BTTN_PinR_DOWN.png",0,0);
		mBlueButton.centerize();
		
		mBlueButton.parentUIObject = mParent;
		mBlueButton.localScale = new Vector3(scale,scale,scale);
		mBlueButton.localPosition = new Vector3(Screen.width / 2 - mBlueButton.width*scale, 0, 0);
		
		mPinButtonsAnimation = mToolkit.addSprite("PressRapidlyFrame1.png",0,0);
		mPinButtonsAnimation.centerize();
		// The sprite and the pin bar are not parented to mParent, so the position property does
		// not move them.
		mPinButtonsAnimation.position = new Vector3(Screen.width/2f, -(Screen.height-mPinButtonsAnimation.height), 0);
		mPinButtonsAnimation.addSpriteAnimation("PressRapidlyFrame1",0.08f,new string[]{"PressRapidlyFrame1.png",
																									"PressRapidlyFrame2.png"});
		mPinButtonsAnimation.playSpriteAnimation("PressRapidlyFrame1",99);
		
		
		string barSprite = "Pin_BarFilled.png";
		string backgroundSprite = "PinBackground.png";
		
		mPinBar = UIProgressBar.create(mToolkit,barSprite,backgroundSprite,0,0,0,0);
		mPinBar.position = new Vector3(Screen.width/2f - mPinBar.width/2f, -mPinBar.height - 5*UI.instance.hdMultiplier);
		
		
		// These subscriptions are removed in DestroyObject; Hidden(true) also removes them, and
		// Hidden(false) puts them back.
		mRedButton.onTouchUpInside += OnRedButton;
		mBlueButton.onTouchUpInside += OnBlueButton;
	}
	

	/// <summary>
	/// Does nothing when no listener is attached.
	/// </summary>
	public void OnRedButton(UIButton u)
	{
		
		if(onRedButton != null){
			onRedButton();
		}
		
	}
	public void OnBlueButton(UIButton u)
	{
		if(onBlueButton != null){
			onBlueButton();
		}
	}

	/// <summary>
	/// Input.anyKeyDown is true only on the frame a key goes down, while a highlighted button
	/// counts for as long as it is held.
	/// </summary>
	public bool anyInput{
		get{
			if(mBlueButton.highlighted) return true;
			if(mRedButton.highlighted) return true;
			if(Input.anyKeyDown) return true;
			
			return false;
		}
	}
	/// <summary>
	/// Keyboard input here is not gated by enabled.
	/// </summary>
	public bool blue {
		get{
			if(mBlueButton.highlighted) return true;
			if(Input.GetKey(KeyCode.W)) return true;
			return false;
		}
	}
	
	public bool red {
		get{
			if(mRedButton.highlighted) return true;
			if(Input.GetKey(KeyCode.S)) return true;
			return false;
		}
	}
	
	
	
	
	public Vector3 position{
		get{
			return mParent.position;
		}
		set{
			mParent.position = value;
		}
	}
	
	/// <summary>
	/// Write-only; the value goes straight to the bar.
	/// </summary>
	public float setPercentage{
		set{
			 mPinBar.value = value;
		}
	}
	
	
	
	
	/// <summary>
	/// Removing before re-adding means repeated Hidden(false) calls still leave exactly one
	/// subscription per button. This affects only the buttons.
	/// </summary>
	public void Hidden(bool aBool){
		Debug.Log("Hiding Pin Controls");
		mRedButton.hidden = aBool;
		mBlueButton.hidden = aBool;
		mRedButton.onTouchUpInside -= OnRedButton;
		mBlueButton.onTouchUpInside -= OnBlueButton;
		if(aBool == false){		
			mRedButton.onTouchUpInside += OnRedButton;
			mBlueButton.onTouchUpInside += OnBlueButton;
		}
		
	}
	
	public bool enabled{
		get{
			return mEnabled;
		}
		set{
			mEnabled = value;
			mRedButton.touchEnabled = value;
			mBlueButton.touchEnabled = value;
		}
	}
	
	/// <summary>
	/// Stops animations before destroying the objects they act on.
	/// </summary>
	public override void DestroyObject()
	{
		mRedButton.onTouchUpInside -= OnRedButton;
		mBlueButton.onTouchUpInside -= OnBlueButton;
		
		UIAnimation.stopAllAnimationsForObject(mRedButton);
		UIAnimation.stopAllAnimationsForObject(mBlueButton);
		UIAnimation.stopAllAnimationsForObject(mPinButtonsAnimation);
		UIAnimation.stopAllAnimationsForObject(mPinBar);
		
		mRedButton.destroy();
		mBlueButton.destroy();
		mPinButtonsAnimation.destroy();
		mPinBar.destroy();
		
	}
	
}
