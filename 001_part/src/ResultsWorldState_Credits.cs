/*
 * Game state that, on entry, works out the XP and credits a finished match earns and adds them to
 * the player's fighter and account. It fills the credits screen with those rewards and the match
 * points. It shows an information popup on the first visit or on a level-up. The screen's Next
 * touch is relayed through this state's onNext, and Execute ticks the screen.
 */
using System.Collections;
using UnityEngine;

public class ResultsWorldState_Credits : BasicState {
	protected XArmMatchInfo mXArmMatchInfo;

	protected ResultsScreen_Credits mScreen;

	protected XArmPopupWithTextAndCloseButton mInformationPopup;

	public delegate void VoidDelegate();
	public event VoidDelegate onNext;

	public override void Constructor(System.Collections.Hashtable aObject) {
		base.Constructor(aObject);

		// The table must hold "matchInfo", "screen" and "infoPopup"; a value of another type makes
		// its cast throw InvalidCastException.
		mXArmMatchInfo = (XArmMatchInfo)aObject["matchInfo"];

		mScreen = (ResultsScreen_Credits)aObject["screen"];
		mScreen.onNext += OnNext;
		mInformationPopup = (XArmPopupWithTextAndCloseButton)aObject["infoPopup"];
	}
	
	/// <summary>
	/// Removing itself from onClose before re-enabling Next means each close undoes one
	/// subscription.
	/// </summary>
	private void OnInfoClosed() {
		mInformationPopup.onClose -= OnInfoClosed;

		mScreen.ShowSelectors();
	}

	private void OnNext() {
		if (onNext != null) onNext();
	}

	public override void Enter() {
		if (!XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_RESULTS)) {
			mInformationPopup.ShowPopupMessage();
			mInformationPopup.onClose += OnInfoClosed;
			mScreen.HideSelectors();
		}else {
			mScreen.ShowSelectors();
		}

		// Any gameplay mode other than online leaves both rewards at 0.
		int addedXp = 0;
		int addedCredits = 0;
		int oldLevel = Globals.XARM_PLAYERSFIGHTER.level;

		Debug.Log(Globals.XARM_PLAYERSFIGHTER.xp + ":" + XArmPlayersFighter.XPFromLevel(Globals.XARM_PLAYERSFIGHTER.level));

		mScreen.currentLevel = Globals.XARM_PLAYERSFIGHTER.level;
		mScreen.nextLevel = Globals.XARM_PLAYERSFIGHTER.level + 1;
		
		switch (Globals.GAMEPLAYMODE) {
		case Globals.GAMEPLAYMODE_ONLINE:
			addedXp = Globals.XARMAPI_XPEARNEDPERMATCH;
			addedCredits = 2;
			// For a win with opponent level 5, player level 3 and opponent totals 100: diffLvl is
			// 2 and credits are 2 + ceil(100 / 16) = 7, plus 2 × 3, giving 15; a lower-level
			// opponent clamps diffLvl to 0.
			if (Globals.XARM_MATCHINFO.winner == Globals.XARM_PLAYERSFIGHTER) {
				int diffLvl = Globals.XARM_OPPONENTFIGHTER.level - Globals.XARM_PLAYERSFIGHTER.level;
				if (diffLvl < 0) diffLvl = 0;
				addedXp += Globals.XARMAPI_XPEARNEDPERWIN;
				addedCredits += Mathf.CeilToInt(Globals.XARM_OPPONENTFIGHTER.totals / 16f) + (diffLvl * 3);

				// The player's points always go on the left, under the player's name, so winner
				// and loser points swap sides with the result.
				mScreen.fighterPointsLeft = Globals.XARM_MATCHINFO.winnerPoints + "";
				mScreen.fighterPointsRight = Globals.XARM_MATCHINFO.loserPoints + "";
			}else {
				addedXp += Globals.XARMAPI_XPEARNEDPERLOSE;

				mScreen.fighterPointsLeft = Globals.XARM_MATCHINFO.loserPoints + "";
				mScreen.fighterPointsRight = Globals.XARM_MATCHINFO.winnerPoints + "";
			}
			break;
		case Globals.GAMEPLAYMODE_OFFLINE:
			addedXp = 0;
			addedCredits = 0;
			break;
		}
		
		mScreen.earnedXp = addedXp + "";
		
		Globals.XARM_PLAYERSFIGHTER.xp += addedXp;
		// Level is read again after adding XP; a change from oldLevel counts as a level-up, which
		// adds bonus credits and the congratulation popup.
		int newLevel = Globals.XARM_PLAYERSFIGHTER.level;
		if (newLevel != oldLevel) {
			mScreen.toNextLevelPercentage = 1;
			addedCredits += Globals.XARMAPI_CREDITSEARNEDPERLEVELUP;
			mInformationPopup.ShowPopupMessage();
			mInformationPopup.onClose += OnInfoClosed;
			mInformationPopup.ChangePopupMessage("Congratulations!\nYou just moved into a new level!\nYou can now face tougher opponents\nand unlock new moves!\nX-Credit bonus: " + Globals.XARMAPI_CREDITSEARNEDPERLEVELUP);
			mScreen.HideSelectors();
		}
		
		// The total XP, not the XP just earned, is submitted as the high score.
		Globals.GAMECENTER_SAVEHIGHSCORE(Globals.XARM_PLAYERSFIGHTER.xp);
		mScreen.earnedCredits = addedCredits + "";
		Globals.XARM_PLAYER.credits += addedCredits;

		// A level-up keeps the full bar. Adding 0.01 to both values keeps the division defined when
		// the level's XP target is zero.
		if (newLevel == oldLevel)
			mScreen.toNextLevelPercentage = (Globals.XARM_PLAYERSFIGHTER.xp + 0.01f) / (XArmPlayersFighter.XPFromLevel(Globals.XARM_PLAYERSFIGHTER.level) + 0.01f);
	}
	
	public override void Execute (int aStep) {
		base.Execute (aStep);
		
		mScreen.Execute(aStep);
	}
}
