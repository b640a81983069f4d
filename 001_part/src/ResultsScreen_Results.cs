/*
 * Shows the player's fighter stats as two overlaid five-bar views, a front one and one at depth 20
 * behind it, both started from the fighter's stats and grouped under a parent scaled to fit the
 * screen. A bar sprite fades in above them, and a button raises onBoost. SetFiveBars,
 * SetBehindFiveBars and SetLoss let the owner update each layer separately. Execute must run every
 * step: it advances both views and keeps the button pinned near the bottom of the screen.
 */
using UnityEngine;

public class ResultsScreen_Results : XArmScreen {
	protected XArmFiveBarView mFiveBarView;
	protected XArmFiveBarView mBehindFiveBarView;
	protected UIGameObject mFighterNameLeft;
	protected UIGameObject mFighterNameRight;
	protected UIGameObject mFighterPointsLeft;
	protected UIGameObject mFighterPointsRight;
	protected UIButton mBoostButton;
	protected UIButton mSettingsButton;
	protected UIButton mHelpButton;

	protected UISprite mBar;
	protected UIObject mBarParent;

	public delegate void VoidDelegate();
	/// <summary>
	/// Each event is raised from a private handler with a null check, so raising it with no
	/// subscribers does nothing.
	/// </summary>
	public event VoidDelegate onRematch;
	public event VoidDelegate onSelectOpponent;
	public event VoidDelegate onBoost;
	public event VoidDelegate onTitle;

	public override void Constructor(System.Collections.Hashtable aObject) {
		base.Constructor(aObject);

		// Both views get the same extra 40 scaled units of barSize so their bars line up.
		float addBarSize = 40 * UI.instance.hdMultiplier;
		int offsetFiveBars = -Screen.height;

		Debug.Log("mFiveBarView");
		mFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
		mFiveBarView.Constructor(new System.Collections.Hashtable {{
			"toolkit",GetToolkitByFilename("StatusBar_FillOrange.png")}, {
			"bar","StatusBar_FillOrange.png"}, {
			"border","StatusBar_BG.png"}});
		mFiveBarView.barSize += addBarSize;
		mFiveBarView.x = Screen.width / 2f - 120f * UI.instance.hdMultiplier;
		mFiveBarView.y = -Screen.height / 2f + 32f * UI.instance.hdMultiplier;
		Debug.Log("RemoveBackgrounds");
		mFiveBarView.RemoveBackgrounds();

		Debug.Log("mBehindFiveBarView");
		mBehindFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
		mBehindFiveBarView.Constructor(new System.Collections.Hashtable {{
			"toolkit",GetToolkitByFilename("StatusBar_FillOrange.png")}, {
			"bar","StatusBar_FillOrange.png"}, {
			"border","StatusBar_BG.png"}});
		// The behind view copies the front view's x and y; only its depth differs.
		mBehindFiveBarView.x = mFiveBarView.x;
		mBehindFiveBarView.y = mFiveBarView.y;
		mBehindFiveBarView.z = 20;
		mBehindFiveBarView.barSize += addBarSize;
		mBehindFiveBarView.DisableText();

		Debug.Log("mFiveBarView.stamina");
		// Stats are stored as strings and parsed with float.Parse, which throws FormatException on
		// text that is not a number.
		mFiveBarView.stamina = float.Parse(Globals.XARM_PLAYERSFIGHTER.stamina);
		mFiveBarView.strength = float.Parse(Globals.XARM_PLAYERSFIGHTER.strength);
		mFiveBarView.punching = float.Parse(Globals.XARM_PLAYERSFIGHTER.punching);
		mFiveBarView.kicking = float.Parse(Globals.XARM_PLAYERSFIGHTER.kicking);
		mFiveBarView.mental = float.Parse(Globals.XARM_PLAYERSFIGHTER.mental);

		mBehindFiveBarView.stamina = float.Parse(Globals.XARM_PLAYERSFIGHTER.stamina);
		mBehindFiveBarView.strength = float.Parse(Globals.XARM_PLAYERSFIGHTER.strength);
		mBehindFiveBarView.punching = float.Parse(Globals.XARM_PLAYERSFIGHTER.punching);
		mBehindFiveBarView.kicking = float.Parse(Globals.XARM_PLAYERSFIGHTER.kicking);
		mBehindFiveBarView.mental = float.Parse(Globals.XARM_PLAYERSFIGHTER.mental);

		mBar = GetToolkitByFilename("ManageYourFighter.png").addSprite("ManageYourFighter.png",0,0);
		mBar.centerize();
		mBar.position = new Vector3(Screen.width/2,-Screen.height/2 + 35 * UI.instance.hdMultiplier);
		mBar.alphaFromTo(0.5f,0,1,Easing.Sinusoidal.easeIn);

		mBoostButton = UIButton.create(GetToolkitByFilename("Next_Up.png"), "Next_Up.png","Next_Down.png",0,0);
		mBoostButton.centerize();
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBoostButton);
		mBoostButton.onTouchUpInside  += OnTrainFighter;
		
		mBarParent = new UIObject();
		mBarParent.position = new Vector3(Screen.width/2f,-Screen.height/2f,0);
		mFiveBarView.parent.parentUIObject = mBarParent;
		mBehindFiveBarView.parent.parentUIObject = mBarParent;
		mFiveBarView.HideStatsCount();
		mBehindFiveBarView.HideStatsCount();

		// Scale is screen height over 2.5 divided by the view's height, capped at 1 so the group
		// only shrinks: a 640-high screen gives 256, and a 320-high view gives 0.8.
		float oldY = Mathf.Abs(mFiveBarView.height);
		float newY = Screen.height / 2.5f;
		float percentage = newY/oldY;
		if (percentage > 1) percentage = 1;
		mBarParent.localScale = mFiveBarView.parent.localScale = new Vector3(percentage,percentage,percentage);

		// Both view parents go back to unit scale, so the group parent's scale is the only one
		// applied to them.
		mFiveBarView.parent.localScale = new Vector3(1f,1f,1f);
		mBehindFiveBarView.parent.localScale = new Vector3(1f,1f,1f);
	}
	
	/// <summary>
	/// Only the front view receives these strings; the behind view gets none.
	/// </summary>
	public void SetLoss(string aStamina, string aStrength, string aPunching, string aKicking, string aMental) {
		mFiveBarView.SetSecondBlocksText(aStamina,aStrength,aPunching,aKicking,aMental);
	}
	
	/// <summary>
	/// The int arguments widen implicitly to the views' float stats.
	/// </summary>
	public void SetFiveBars(int aStamina, int aStrength, int aPunching, int aKicking, int aMental) {
		mFiveBarView.stamina = aStamina;
		mFiveBarView.strength = aStrength;
		mFiveBarView.punching = aPunching;
		mFiveBarView.kicking = aKicking;
		mFiveBarView.mental = aMental;
	}

	public void SetBehindFiveBars(int aStamina, int aStrength, int aPunching, int aKicking, int aMental) {
		mBehindFiveBarView.stamina = aStamina;
		mBehindFiveBarView.strength = aStrength;
		mBehindFiveBarView.punching = aPunching;
		mBehindFiveBarView.kicking = aKicking;
		mBehindFiveBarView.mental = aMental;
	}

	public override void Hide() {
		base.Hide();

		Globals.BUTTON_ANIMATEREMOVE(mBoostButton);

		mBar.alphaFromTo(0.5f,1,0,Easing.Sinusoidal.easeIn);

		mFiveBarView.hidden = true;
		mBehindFiveBarView.hidden = true;
	}

	public override void Execute(int aStep) {
		base.Execute(aStep);

		mFiveBarView.Execute(aStep);
		mBehindFiveBarView.Execute(aStep);

		// The centered button's center sits one full height above the screen bottom, leaving half
		// its height clear below; updateTransform applies the move.
		mBoostButton.position = new Vector3(Screen.width / 2f, -Screen.height + mBoostButton.height, 0);
		mBoostButton.updateTransform();
	}
	
	private void OnPlayAgain(UIButton u) {
		if (onRematch != null) onRematch();
	}
	
	private void OnSelectOpponent(UIButton u) {
		if (onSelectOpponent != null) onSelectOpponent();
	}
	
	private void OnTrainFighter(UIButton u) {
		if (onBoost != null) onBoost();
	}
	
	private void OnShare(UIButton u) {
		if (onTitle != null) onTitle();
	}
}
