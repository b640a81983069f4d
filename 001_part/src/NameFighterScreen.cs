/*
 * Shows the name-your-fighter header and a Next button built from sprite toolkits, plus two
 * immediate-mode GUI text fields for the first and last name. The owning world must call OnGuiLoop
 * from its OnGUI; the fields write into mFirstName and mLastName, which the states read through
 * firstName and lastName. The Next button only raises onContinue. HideSelectors and ShowSelectors
 * switch both the button's touch and whether the fields are drawn at all.
 */
using UnityEngine;
using System.Collections;

public class NameFighterScreen : XArmScreen {
	
	public delegate void VoidDelegate();
	
	public event VoidDelegate onContinue;
	
	protected UIButton mContinueButton;
	
	protected UISprite mTitle;
	
	protected GUISkin mGuiSkin;
	/// <summary>
	/// When false, OnGuiLoop draws nothing, so the name fields vanish rather than being disabled.
	/// </summary>
	protected bool mGuiOn;
	protected string mFirstName = string.Empty;
	protected string mLastName = string.Empty;
	
	public string firstName {
		get{
			return mFirstName;
		}
	}
	
	public string lastName {
		get{
			return mLastName;
		}
	}
	
	public NameFighterScreen() {}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mGuiOn = true;
		mGuiSkin = (GUISkin)aObject["gui"];
		
		mTitle = GetToolkitByFilename("Header_NameYourFighter.png").addSprite("Header_NameYourFighter.png");
		mTitle.positionFromTopLeft(0, 0);
		mTitle.alphaFromTo(1, 0, 1, Easing.Sinusoidal.easeOut);
		
        mContinueButton = UIButton.create(GetToolkitByFilename("Next_Up.png"),
			                              "Next_Up.png",
			                              "Next_Down.png");
		
        mContinueButton.centerize();
        mContinueButton.position = new Vector3(
			Screen.width / 2,
			-Screen.height + mContinueButton.width / 2.2f,
			0);
		
        mContinueButton.onTouchUpInside += OnContinuePressed;
		
		// HD and Widescreen Phone Modifications
		
		if(MultiScreen.SCREEN_WIDERTHANSTANDARD){
			// Wider screens shrink the button to 0.8 and re-place it using its scaled height,
			// replacing the position set above.
			mContinueButton.localScale = new Vector3(0.8f, 0.8f, 1);
			mContinueButton.position = new Vector3(
				Screen.width / 2, 
				-Screen.height + mContinueButton.height / 2.0f * 0.8f, 
				0
				);
			mTitle.localScale = new Vector3(0.7f, 0.7f, 1);
		}
		
        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mContinueButton);
	}
	
	public void OnGuiLoop() {
		if(mGuiOn){
			// The fields span the middle half of the screen; for a 1024-wide screen, mrWidth is
			// 512 and posX is 256. Every vertical offset is scaled by hdMultiplier.
			float mrWidth = Screen.width / 2;
	        float posX = Screen.width / 2 - mrWidth / 2;
	        float posY = Screen.height / 2 - 40 * UI.instance.hdMultiplier;
			
			if(MultiScreen.SCREEN_WIDERTHANSTANDARD){
				posY += 15 * UI.instance.hdMultiplier;	
			}
		
			// Each field is capped at 8 characters; GUI.TextField returns the edited string, which
			// must be stored back or the typing is lost.
			mFirstName = GUI.TextField(new Rect(
				posX, 
				posY-40 * UI.instance.hdMultiplier,
				mrWidth, 
				50 * UI.instance.hdMultiplier), 
				mFirstName, 
				8,
				(mGuiSkin.textField)
			);
			mLastName = GUI.TextField(new Rect(
				posX, 
				posY+50 * UI.instance.hdMultiplier,
				mrWidth,
				50 * UI.instance.hdMultiplier),
				mLastName, 
				8,
				(mGuiSkin.textField)
			);
			GUI.Label(new Rect(
				posX,
				posY-70 * UI.instance.hdMultiplier,
				mrWidth,
				50 * UI.instance.hdMultiplier),
				"Fighter First Name",
				(mGuiSkin.label)
			);
			GUI.Label(new Rect(
				posX,
				posY+20 * UI.instance.hdMultiplier,
				mrWidth,
				50 * UI.instance.hdMultiplier),
				"Fighter Last Name",
				(mGuiSkin.label)
			);
		}
	}
	
	private void OnContinuePressed(UIButton u){
		if(onContinue != null){
			onContinue();
		}
	}
	
	/// <summary>
	/// Only the Next button is hidden here; the text fields keep drawing until HideSelectors clears
	/// mGuiOn.
	/// </summary>
	public override void Hide () {
        mContinueButton.hidden = true;
	}
	
	public void HideSelectors(){
		mContinueButton.touchEnabled = false;
		mGuiOn = false;
	}
	
	public void ShowSelectors(){
		mContinueButton.touchEnabled = true;
		mGuiOn = true;
	}
	
}
