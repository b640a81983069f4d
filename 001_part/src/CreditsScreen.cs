/*
 * Credits screen. It builds the header, credits image and back button, fades the two images in,
 * shrinks the credits to fit, and turns a back-button release into the onBack event. Hide fades
 * everything out again.
 */
using UnityEngine;
using System.Collections;

public class CreditsScreen : XArmScreen {

	
	/// <summary>
	/// Void delegate.
	/// </summary>
	public delegate void VoidDelegate();
	
	/// <summary>
	/// Occurs when on back.
	/// </summary>
	public event VoidDelegate onBack;
	
	protected UIButton mBackButton;
	protected UISprite mBackground;
	
	protected UISprite mTitle;
	
	protected UISprite mCredits;

	public CreditsScreen() : base() {
		
	}



	override public void Constructor(Hashtable aObject) {
		base.Constructor(aObject);
		
		mTitle = ((UISpriteManager) GetToolkitByFilename("Header_Credits.png")).addSprite("Header_Credits.png",0,0);
		mTitle.alphaFromTo(0.4f, 0f, 1f, Easing.Sinusoidal.easeIn);
		
		mCredits = ((UISpriteManager) GetToolkitByFilename("CreditsList.png")).addSprite("CreditsList.png",0,0);
		mCredits.alphaFromTo(0.4f, 0f, 1f, Easing.Sinusoidal.easeIn);
		
		mCredits.centerize();
		// After centerize, x is half the screen width and y is minus half the screen height minus
		// a third of the header height.
		mCredits.position=new Vector3(Screen.width/2f, -Screen.height/2f-mTitle.height/3f, 0);
		
		
		mBackButton= UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png", 0,0, 1);
		mBackButton.position=new Vector3(Screen.width-mBackButton.width, 0, 0);
		
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton);
		// Shrinks the credits uniformly when they are taller than the screen less two header
		// heights. For example, a screen of 768, a header of 100 and credits of 900 give a scale
		// of 568/900 ≈ 0.63.
		if(mCredits.height> Screen.height-mTitle.height*2) {
			float scaleAmount = (Screen.height-(mTitle.height*2))/mCredits.height;
			mCredits.localScale = new Vector3(scaleAmount, scaleAmount, 1);
			Debug.Log(scaleAmount);
		}
		mBackButton.onTouchUpInside+=OnBackPressed;
	}


	/// <summary>
	/// Raises the back pressed event.
	/// </summary>
	/// <param name="b">The button.</param>
	private void OnBackPressed(UIButton b) {
		if(onBack!=null) {
			onBack();	
		}
	}

	public override void Hide () {
		base.Hide ();
		// Running animations are stopped before the 0.4 fades from 1 to 0 begin, which reverse the
		// fade-ins set up in Constructor.
		UIAnimation.stopAllAnimations();
		
		mTitle.alphaFromTo(0.4f, 1f, 0f, Easing.Sinusoidal.easeIn);
		
		
		mCredits.alphaFromTo(0.4f, 1f, 0f, Easing.Sinusoidal.easeIn);

		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
	}
}
