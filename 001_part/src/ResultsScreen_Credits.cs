/*
 * Builds the post-match credits screen: both fighters' names and points near the top, three fading
 * bars for earned credits, earned XP and level progress with level numbers, and a Next button at
 * the bottom. The constructor lays everything out in screen units scaled by
 * UI.instance.hdMultiplier, with y going negative down the screen, and regroups the central block
 * on wider-than-standard screens. The owning state fills in values afterwards through write-only
 * properties, gates Next with HideSelectors and ShowSelectors, and receives the touch through
 * onNext.
 */
using UnityEngine;

public class ResultsScreen_Credits : XArmScreen {
	protected UIGameObject mFighterNameLeft;
	protected UIGameObject mFighterNameRight;

	protected UIGameObject mFighterPointsLeft;
	protected UIGameObject mFighterPointsRight;

	protected UIGameObject mXPEarned;
	protected UIGameObject mCreditsEarned;

	protected UIButton mNextButton;

	protected UISprite mCreditsEarnedBar;
	protected UISprite mXPEarnedBar;
	protected UISprite mNextLevelBar;
	protected UISprite mScoreBackground;

	protected UIProgressBar mLevelProgressBar;
	protected UIGameObject mCurrentLevelText;
	protected UIGameObject mNextLevelText;

	protected UIObject mCenterInformation;

	/// <summary>
	/// onNext subscribers are called when Next is released inside the button; with none attached
	/// the touch does nothing.
	/// </summary>
	public delegate void VoidDelegate();
	public event VoidDelegate onNext;

	public override void Constructor(System.Collections.Hashtable aObject) {
		base.Constructor(aObject);

		// The player's name is right-anchored 8 units left of center and the opponent's is
		// left-anchored 8 units right of it, so the names flank the middle a third of the way
		// down.
		mFighterNameLeft = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE,TextAnchor.MiddleRight,TextAlignment.Right,20);
		mFighterNameLeft.position = new Vector3(Screen.width / 2 - 8 * UI.instance.hdMultiplier, -Screen.height / 3 - 4 * UI.instance.hdMultiplier, 0);
		mFighterNameLeft.client.GetComponent<TextMesh>().text = Globals.XARM_PLAYERSFIGHTER.fighterFullName.ToUpper();

		mFighterNameRight = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE,TextAnchor.MiddleLeft,TextAlignment.Left,20);
		mFighterNameRight.position = new Vector3(Screen.width / 2 + 8 * UI.instance.hdMultiplier, -Screen.height / 3 - 4 * UI.instance.hdMultiplier, 0);
		mFighterNameRight.client.GetComponent<TextMesh>().text = Globals.XARM_OPPONENTFIGHTER.fighterFullName.ToUpper();

		// Point labels sit 10 scaled units below their names with the same anchors, so each stays
		// flush with its name; values arrive later through fighterPointsLeft and
		// fighterPointsRight.
		mFighterPointsLeft = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrRoman", Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,14);
		mFighterPointsLeft.position = mFighterNameLeft.position + new Vector3(0,-10 * UI.instance.hdMultiplier,0);

		mFighterPointsRight = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrRoman", Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,14);
		mFighterPointsRight.position = mFighterNameRight.position + new Vector3(0,-10 * UI.instance.hdMultiplier,0);

		// The score background shares the names' row at depth 20, behind the text blocks at depth
		// 0.
		mScoreBackground = GetToolkitByFilename("ScoreBG.png").addSprite("ScoreBG.png",0,0,20);
		mScoreBackground.centerize();
		mScoreBackground.position = new Vector3(Screen.width/2 + 2 * UI.instance.hdMultiplier, -Screen.height / 3 - 2 * UI.instance.hdMultiplier, 20);

		mCreditsEarnedBar = GetToolkitByFilename("XcreditEarned.png").addSprite("XcreditEarned.png",0,0);
		mCreditsEarnedBar.centerize();
		// Each later bar is placed from the one above, and each offset also adds 5 to z, so the
		// credits, XP and level bars end up at depths 5, 10 and 15.
		mCreditsEarnedBar.position = new Vector3(Screen.width/2, -Screen.height/2 - mCreditsEarnedBar.height + 25 * UI.instance.hdMultiplier, 5);

		mXPEarnedBar = GetToolkitByFilename("XPPointsEarned.png").addSprite("XPPointsEarned.png",0,0);
		mXPEarnedBar.centerize();
		mXPEarnedBar.position = mCreditsEarnedBar.position + new Vector3(0, -mXPEarnedBar.height - 1 * UI.instance.hdMultiplier, 5);

		mNextLevelBar = GetToolkitByFilename("LevelPercentage.png").addSprite("LevelPercentage.png",0,0);
		mNextLevelBar.centerize();
		mNextLevelBar.position = mXPEarnedBar.position + new Vector3(0, -mNextLevelBar.height - 2 * UI.instance.hdMultiplier, 5);

		// Earned values are left-anchored 40 units right of their bar's center; earnedXp and
		// earnedCredits replace this initial text.
		mXPEarned = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.MiddleLeft, TextAlignment.Left, 36);
		mXPEarned.position = mXPEarnedBar.position + new Vector3((40 * UI.instance.hdMultiplier), 0, 0);
		mXPEarned.client.GetComponent<TextMesh>().text = "87587";

		mCreditsEarned = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE,TextAnchor.MiddleLeft, TextAlignment.Left,36);
		mCreditsEarned.position = mCreditsEarnedBar.position + new Vector3((40  * UI.instance.hdMultiplier), 0, 0);
		mCreditsEarned.client.GetComponent<TextMesh>().text = "0";

		// The current level sits 35 units left of the level bar's center and the next level 135
		// units right of it, both 1 unit lower.
		mCurrentLevelText = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrRoman",Fonts.COLOR_WHITE,TextAnchor.MiddleLeft, TextAlignment.Left, 14);
		mCurrentLevelText.position = mNextLevelBar.position + new Vector3((-35 * UI.instance.hdMultiplier), -1 * UI.instance.hdMultiplier, 0);
		mCurrentLevelText.client.GetComponent<TextMesh>().text = "9";

		mNextLevelText = Fonts.GETTEXTBLOCK(GetToolkitByFilename("SelectOppnts_Up.png"), "sqrRoman",Fonts.COLOR_WHITE,TextAnchor.MiddleLeft, TextAlignment.Left, 14);
		mNextLevelText.position = mNextLevelBar.position + new Vector3((135  * UI.instance.hdMultiplier), -1 * UI.instance.hdMultiplier, 0);
		mNextLevelText.client.GetComponent<TextMesh>().text = "9";

		// The progress bar is squeezed to half width, moved 14 units left of the level bar's
		// center and raised by half its height.
		mLevelProgressBar = UIProgressBar.create(GetToolkitByFilename("StatusBar_BG.png"),"StatusBar_FillOrange.png","StatusBar_BG.png",0,0,0,0);
		mLevelProgressBar.localScale = new Vector3(0.5f,1,1);
		mLevelProgressBar.position = mNextLevelBar.position + new Vector3(-14 * UI.instance.hdMultiplier,mLevelProgressBar.height/2,-5);

		mNextButton = UIButton.create (GetToolkitByFilename("Next_Down.png"), "Next_Up.png","Next_Down.png",0,0);
		mNextButton.centerize();
		// Because the button is centered, a y of -Screen.height plus half its height puts its
		// bottom edge on the screen's bottom edge.
		mNextButton.position = new Vector3(Screen.width / 2f, -Screen.height + mNextButton.height/2,0);
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mNextButton);
		mNextButton.onTouchUpInside += OnNext;

		// Bars and the score background fade from alpha 0 to 1 over 0.5 seconds; Hide runs the
		// reverse fade.
		mXPEarnedBar.alphaFromTo(0.5f,0,1,Easing.Sinusoidal.easeIn);
		mCreditsEarnedBar.alphaFromTo(0.5f,0,1,Easing.Sinusoidal.easeIn);
		mNextLevelBar.alphaFromTo(0.5f,0,1,Easing.Sinusoidal.easeIn);
		mScoreBackground.alphaFromTo(0.5f,0,1,Easing.Sinusoidal.easeIn);

		// On wider screens the credits, XP and level items become children of one group at the
		// bottom center, so one scale shrinks them together.
		if (MultiScreen.SCREEN_WIDERTHANSTANDARD) {
			Debug.Log("BRO");
			mCenterInformation = new UIObject();
			mCenterInformation.position = new Vector3(Screen.width/2f,mNextButton.position.y - mNextButton.height,0);

			mCreditsEarnedBar.parentUIObject = mCenterInformation;
			mXPEarnedBar.parentUIObject = mCenterInformation;
			mXPEarned.parentUIObject = mCenterInformation;
			mCreditsEarned.parentUIObject = mCenterInformation;
			mNextLevelBar.parentUIObject = mCenterInformation;
			mLevelProgressBar.parentUIObject = mCenterInformation;
			mCurrentLevelText.parentUIObject = mCenterInformation;
			mNextLevelText.parentUIObject = mCenterInformation;

			// Scale is 100 scaled units over the block height: with hdMultiplier 1 and bars 50, 50
			// and 40 high, newY is 180 and the scale is 100 / 180 ≈ 0.56.
			float oldY = 100 * UI.instance.hdMultiplier;
			float newY = mXPEarnedBar.height + mCreditsEarnedBar.height + mNextLevelBar.height + 40 * UI.instance.hdMultiplier;
			float percentage = oldY / newY;
			mCenterInformation.position = new Vector3(Screen.width/2f,-Screen.height + mNextButton.height/2,10);
			mCenterInformation.localScale = new Vector3(percentage,percentage,1);
			mCreditsEarnedBar.localPosition = mCreditsEarnedBar.localPosition;
			mXPEarnedBar.localPosition = mXPEarnedBar.localPosition;
			mXPEarned.localPosition = mXPEarned.localPosition;
			mCreditsEarned.localPosition = mCreditsEarned.localPosition;
			mNextLevelBar.localPosition = mNextLevelBar.localPosition;
			mLevelProgressBar.localPosition = mLevelProgressBar.localPosition;
			mCurrentLevelText.localPosition = mCurrentLevelText.localPosition;
			mNextLevelText.localPosition = mNextLevelText.localPosition;
		}
	}

	public string fighterPointsLeft {
		set {
			mFighterPointsLeft.client.GetComponent<TextMesh>().text = value;
		}
	}

	public string fighterPointsRight {
		set {
			mFighterPointsRight.client.GetComponent<TextMesh>().text = value;
		}
	}

	public string earnedXp {
		set {
			mXPEarned.client.GetComponent<TextMesh>().text = value;
		}
	}

	public string earnedCredits {
		set {
			mCreditsEarned.client.GetComponent<TextMesh>().text = value;
		}
	}

	/// <summary>
	/// The world state passes 1 after a level-up, otherwise current XP over the level's XP target.
	/// </summary>
	public float toNextLevelPercentage {
		set {
			mLevelProgressBar.value = value;
		}
	}

	public int currentLevel {
		set {
			mCurrentLevelText.client.GetComponent<TextMesh>().text = value + "";
		}
	}

	public int nextLevel {
		set {
			mNextLevelText.client.GetComponent<TextMesh>().text = value + "";
		}
	}

	/// <summary>
	/// Name and point text blocks are destroyed while the rest is only hidden or faded, so the
	/// points setters must not be called after Hide.
	/// </summary>
	public override void Hide() {
		base.Hide();

		Globals.BUTTON_ANIMATEREMOVE(mNextButton);

		mLevelProgressBar.hidden = true;
		mCurrentLevelText.hidden = true;
		mNextLevelText.hidden = true;

		mXPEarnedBar.alphaFromTo(0.5f,1,0,Easing.Sinusoidal.easeIn);
		mCreditsEarnedBar.alphaFromTo(0.5f,1,0,Easing.Sinusoidal.easeIn);
		mNextLevelBar.alphaFromTo(0.5f,1,0,Easing.Sinusoidal.easeIn);
		mScoreBackground.alphaFromTo(0.5f,1,0,Easing.Sinusoidal.easeIn);

		mFighterNameLeft.destroy();
		mFighterNameRight.destroy();
		mFighterPointsLeft.destroy();
		mFighterPointsRight.destroy();

		mCreditsEarned.hidden = true;
		mXPEarned.hidden = true;

		Globals.BUTTON_ANIMATEREMOVE(mNextButton);
	}

	/// <summary>
	/// Only Next's touch handling is toggled; the world state turns it off while an information
	/// popup is open.
	/// </summary>
	public void HideSelectors() {
		mNextButton.touchEnabled = false;
	}
	
	public void ShowSelectors() {
		mNextButton.touchEnabled = true;
	}

	private void OnNext(UIButton u) {
		if (onNext != null) onNext();
	}
}
