/*
 * Builds the settings page: a back button at top right, a credits button at bottom centre, a
 * header that fades in, and two progress bars, music above effects volume, each with minus and
 * plus buttons and a text label. Button presses are only forwarded as parameterless events. The
 * screen keeps no volume state of its own; its owner reads and writes the bars through the volume
 * and musicVolume properties. Hide animates the buttons away, hides the bars and labels outright
 * and fades the header out.
 */
using UnityEngine;
using System.Collections;

public class SettingsScreen : XArmScreen 
{
	public delegate void VoidDelegate();
	public event VoidDelegate onBack;
	public event VoidDelegate onCredits;
	public event VoidDelegate onVolumeUp;
	public event VoidDelegate onVolumeDown;
	public event VoidDelegate onMusicVolumeUp;
	public event VoidDelegate onMusicVolumeDown;
	
	protected UIProgressBar mVolumeBar;
	/// <summary>
	/// Reads and writes the music bar's fill directly; the setter is how the owning state shows a
	/// new level.
	/// </summary>
	public float musicVolume
	{
		get{return mMusicVolumeBar.value;}
		set{mMusicVolumeBar.value = value;}
	}
	protected UIProgressBar mMusicVolumeBar;
	/// <summary>
	/// Proxies the effects bar's fill the same way musicVolume proxies the music bar.
	/// </summary>
	public float volume
	{
		get{return mVolumeBar.value;}
		set{mVolumeBar.value = value;}
	}
	protected UISprite mTitle;
	protected UIButton mBackButton;
	protected UIButton mCreditsButton;
	
	protected UIButton mPlusMusicVolumeButton;
	protected UIButton mMinusMusicVolumeButton;
	
	protected UIButton mPlusVolumeButton;
	protected UIButton mMinusVolumeButton;
	
	protected UIGameObject mMusicVolumeTitle;
	protected UIGameObject mVolumeTitle;
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		// Positions use a y axis that runs downward through negative values, so y 0 is the top
		// edge. An x of Screen.width minus the button's width puts the back button against the
		// right edge.
		mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png", 0, 0, 1);
		mBackButton.position = new Vector3(Screen.width - mBackButton.width, 0, 0);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton);
		
		mCreditsButton = UIButton.create(GetToolkitByFilename("Credits_Up.png"), "Credits_Up.png", "Credits_Down.png", 0, 0, 1);
		mCreditsButton.centerize();
		// Once centerize has been applied, an x of Screen.width / 2 and a y of -Screen.height plus
		// half the button's height place the credits button at the bottom centre.
		mCreditsButton.position = new Vector3(Screen.width / 2, -Screen.height + mCreditsButton.height / 2, 0);
		mCreditsButton.onTouchUpInside += OnCredits;
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mCreditsButton);
		
		mTitle = GetToolkitByFilename("Header_Settings.png").addSprite("Header_Settings.png", 0, 0);
		// Fades the header's alpha from 0 to 1 over 0.3; Hide runs the same tween from 1 to 0.
		mTitle.alphaFromTo(0.3f, 0, 1, Easing.Sinusoidal.easeIn);
		
		mMusicVolumeBar = UIProgressBar.create(GetToolkitByFilename("StatusBar_BG.png"), "StatusBar_FillOrange.png", "StatusBar_BG.png", 0, 0, 0, 0);
		// The bar starts at XArmMusic.VOLUME; SettingsWorldState.Enter later sets both bars to the
		// stored levels.
		mMusicVolumeBar.value = (XArmMusic.VOLUME);
		// The music bar is centred horizontally one third of the way down the screen; the effects
		// bar further down sits at two thirds.
		mMusicVolumeBar.position = new Vector3(Screen.width / 2 - mMusicVolumeBar.width / 2, -1 * Screen.height / 3, 0);
		
		
		mMinusMusicVolumeButton = UIButton.create(GetToolkitByFilename("VolDown_Up.png"), "VolDown_Up.png", "VolDown_Down.png", 0, 0, 1);
		mMinusMusicVolumeButton.centerize();
		// Parenting to the bar makes localPosition relative to it, so the buttons and the label
		// move with the bar.
		mMinusMusicVolumeButton.parentUIObject = mMusicVolumeBar;
		// The minus button's centre sits half its width plus a 10-unit gap, scaled by
		// hdMultiplier, left of the bar's origin. With a 60-wide button and hdMultiplier 2, that
		// gives x = -30 - 20 = -50.
		mMinusMusicVolumeButton.localPosition = new Vector3(-mMinusMusicVolumeButton.width / 2 - (UI.instance.hdMultiplier* 10), 0 , 0);
		mMinusMusicVolumeButton.onTouchUpInside += OnMusicVolumeDown;
		
		mPlusMusicVolumeButton = UIButton.create(GetToolkitByFilename("VolUp_Up.png"), "VolUp_Up.png", "VolUp_Down.png", 0, 0, 1);
		mPlusMusicVolumeButton.centerize();
		mPlusMusicVolumeButton.parentUIObject = mMusicVolumeBar;
		// The plus button mirrors the minus button past the bar's right end: bar width, plus half
		// the button width, plus the same scaled gap.
		mPlusMusicVolumeButton.localPosition = new Vector3(mMusicVolumeBar.width + mPlusMusicVolumeButton.width / 2 + (UI.instance.hdMultiplier* 10), 0 , 0);
		mPlusMusicVolumeButton.onTouchUpInside += OnMusicVolumeUp;
		
		mMusicVolumeTitle = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(),"sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.MiddleCenter, TextAlignment.Center, 20);
		mMusicVolumeTitle.client.GetComponent<TextMesh>().text = "Music";
		mMusicVolumeTitle.parentUIObject = mMusicVolumeBar;
		// The label is centred over the bar, 20 scaled units above its origin.
		mMusicVolumeTitle.localPosition = new Vector3(mMusicVolumeBar.width / 2, 20 * UI.instance.hdMultiplier, 0);		
		
		
		mVolumeBar = UIProgressBar.create(GetToolkitByFilename("StatusBar_BG.png"), "StatusBar_FillOrange.png", "StatusBar_BG.png", 0, 0, 0, 0);
		mVolumeBar.value = (XArmMusic.VOLUME);
		mVolumeBar.position = new Vector3(Screen.width / 2 - mMusicVolumeBar.width / 2, -2 * Screen.height / 3, 0);
		
		
		mMinusVolumeButton = UIButton.create(GetToolkitByFilename("VolDown_Up.png"), "VolDown_Up.png", "VolDown_Down.png", 0, 0, 1);
		mMinusVolumeButton.centerize();
		mMinusVolumeButton.parentUIObject = mVolumeBar;
		mMinusVolumeButton.localPosition = new Vector3(-mMinusVolumeButton.width / 2 - (UI.instance.hdMultiplier* 10), 0 , 0);
		mMinusVolumeButton.onTouchUpInside += OnVolumeDown;
		
		mPlusVolumeButton = UIButton.create(GetToolkitByFilename("VolUp_Up.png"), "VolUp_Up.png", "VolUp_Down.png", 0, 0, 1);
		mPlusVolumeButton.centerize();
		mPlusVolumeButton.parentUIObject = mVolumeBar;
		mPlusVolumeButton.localPosition = new Vector3(mMusicVolumeBar.width + mPlusVolumeButton.width / 2 + (UI.instance.hdMultiplier* 10), 0 , 0);
		mPlusVolumeButton.onTouchUpInside += OnVolumeUp;
		
		mVolumeTitle = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(),"sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.MiddleCenter, TextAlignment.Center, 20);
		mVolumeTitle.client.GetComponent<TextMesh>().text = "Volume";
		mVolumeTitle.parentUIObject = mVolumeBar;
		mVolumeTitle.localPosition = new Vector3(mMusicVolumeBar.width / 2, 20 * UI.instance.hdMultiplier, 0);
		
		
		Globals.BUTTON_SETTOUCHANIMATIONS(mMinusMusicVolumeButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mPlusMusicVolumeButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mMinusVolumeButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mPlusVolumeButton);
		
		mBackButton.onTouchUpInside += OnBackPressed;
	}
	
	/// <summary>
	/// Each handler drops the UIButton argument and raises the matching event only when something
	/// has subscribed.
	/// </summary>
	private void OnCredits(UIButton u)
	{
		if(onCredits != null)
			onCredits();
	}
	
	private void OnBackPressed(UIButton u)
	{
		if(onBack != null)
			onBack();
	}
	
	private void OnVolumeUp(UIButton u)
	{
		if(onVolumeUp != null)
			onVolumeUp();
	}
	
	private void OnVolumeDown(UIButton u)
	{
		if(onVolumeDown != null)
			onVolumeDown();
	}
	
	private void OnMusicVolumeUp(UIButton u)
	{
		if(onMusicVolumeUp != null)
			onMusicVolumeUp();
	}
	
	private void OnMusicVolumeDown(UIButton u)
	{
		if(onMusicVolumeDown != null)
			onMusicVolumeDown();
	}
	
	/// <summary>
	/// Buttons leave through BUTTON_ANIMATEREMOVE, while the bars and labels are hidden at once
	/// with no animation.
	/// </summary>
	public override void Hide ()
	{
		base.Hide ();
		
		Globals.BUTTON_ANIMATEREMOVE(mMinusMusicVolumeButton);
		Globals.BUTTON_ANIMATEREMOVE(mPlusMusicVolumeButton);
		Globals.BUTTON_ANIMATEREMOVE(mMinusVolumeButton);
		Globals.BUTTON_ANIMATEREMOVE(mPlusVolumeButton);
		Globals.BUTTON_ANIMATEREMOVE(mCreditsButton);
		
		mVolumeBar.hidden = true;
		mMusicVolumeBar.hidden = true;
		mMusicVolumeTitle.hidden = true;
		mVolumeTitle.hidden = true;
		
		mTitle.alphaFromTo(0.3f, 1, 0, Easing.Sinusoidal.easeIn);
		
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
	}
}
