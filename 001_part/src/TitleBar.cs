/*
 * Builds the store title bar: Back and More Games at the bottom right, Buy Credits at the bottom
 * left, six tabs in a row across the top, and a credits display. Positions are button centres,
 * with y running from 0 at the top edge down to -Screen.height at the bottom. The tabs share a
 * parent UIObject that is scaled down when their total width exceeds the screen. Each button press
 * is turned into a parameterless event. HideSelectors and ShowSelectors switch touch on all nine
 * buttons, and ShowSelectors keeps the tab last marked by a Pause method disabled.
 */
using UnityEngine;
using System.Collections;

public class TitleBar : StoreScreen
{
	public delegate void VoidDelegate();

	public event VoidDelegate onBack;
	public event VoidDelegate onBuyCredits;

	public event VoidDelegate onBoost;
	public event VoidDelegate onEquip;
	public event VoidDelegate onBet;
	public event VoidDelegate onMoves;
	public event VoidDelegate onTrade;
	public event VoidDelegate onFight;

	public event VoidDelegate onMoreGames;

	//---------------------------------------
	// PROTECTED VARIABLES
	//---------------------------------------
	protected UIButton mBackButton;

	protected UIObject mTopInfoParent;
	protected UIButton mBoostButton;
	protected UIButton mEquipButton;
	protected UIButton mBetButton;
	protected UIButton mMovesButton;
	protected UIButton mTradeButton;
	protected UIButton mFightButton;

	protected UIButton mBuyCreditsButton;
	protected UIButton mMoreGamesButton;
	/// <summary>
	/// Tab last passed to a PauseX method; it stays null until one is called.
	/// </summary>
	protected UIButton mCurrentTab;

	/// <summary>
	/// Exposed read-only through the credits property.
	/// </summary>
	protected XArmXCreditsDisplay mCreditsHolder;

	//---------------------------------------
	// GETTERS / SETTERS
	//---------------------------------------
	public XArmXCreditsDisplay credits
	{
		get
		{
			return mCreditsHolder;
		}
	}

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);

		mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png");
		mBackButton.centerize();
		// Bottom-right corner: with a screen width of 960 and a button width of 100, the centre x
		// is 910.
		mBackButton.position = new Vector3(Screen.width-mBackButton.width/2, -Screen.height+mBackButton.height/2);

		mMoreGamesButton = UIButton.create(GetToolkitByFilename("BTTN---MoreGames_OVR.png"), "BTTN---MoreGames_OVR.png", "BTTN---MoreGames_DOWN.png");
		mMoreGamesButton.centerize();
		// Placed directly left of the Back button: x = Screen.width − backWidth − ownWidth/2.
		mMoreGamesButton.position = new Vector3(Screen.width-mBackButton.width-mMoreGamesButton.width/2, -Screen.height+mBackButton.height/2);

		mBuyCreditsButton = UIButton.create(GetToolkitByFilename("BTTN---Buy-Credits_UP.png"), "BTTN---Buy-Credits_UP.png", "BTTN---Buy-Credits_DOWN.png");
		mBuyCreditsButton.centerize();
		mBuyCreditsButton.position = new Vector3(mBuyCreditsButton.width/2, -Screen.height+mBuyCreditsButton.height/2);

		//TOP BUTTONS
		mBoostButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Boost_UP.png"), "BTTN(TOP)---Boost_UP.png", "BTTN(TOP)---Boost_DOWN.png");
		mBoostButton.centerize();
		// First tab at the top-left corner.
		mBoostButton.position = new Vector3(mBoostButton.width/2, -mBoostButton.height/2);

		mEquipButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Equip_UP.png"), "BTTN(TOP)---Equip_UP.png", "BTTN(TOP)---Equip_DOWN.png");
		mEquipButton.centerize();
		// Each tab's centre is the previous centre plus its own width, which is exact when tabs
		// share a width: widths of 120 give centres 60, 180, 300, and so on.
		mEquipButton.position = new Vector3((mBoostButton.position.x+mEquipButton.width), -mEquipButton.height/2);

		mBetButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Bet_UP.png"), "BTTN(TOP)---Bet_UP.png", "BTTN(TOP)---Bet_DOWN.png");
		mBetButton.centerize();
		mBetButton.position = new Vector3((mEquipButton.position.x+mBetButton.width), -mEquipButton.height/2);

		mMovesButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Moves_UP.png"), "BTTN(TOP)---Moves_UP.png", "BTTN(TOP)---Moves_DOWN.png");
		mMovesButton.centerize();
		// The remaining tabs all use the Equip button's height for y.
		mMovesButton.position = new Vector3((mBetButton.position.x+mMovesButton.width), -mEquipButton.height/2);

		mTradeButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Trade_UP.png"), "BTTN(TOP)---Trade_UP.png", "BTTN(TOP)---Trade_DOWN.png");
		mTradeButton.centerize();
		mTradeButton.position = new Vector3((mMovesButton.position.x+mTradeButton.width), -mEquipButton.height/2);

		mFightButton = UIButton.create(GetToolkitByFilename("BTTN(TOP)---Fight_UP.png"), "BTTN(TOP)---Fight_UP.png", "BTTN(TOP)---Fight_DOWN.png");
		mFightButton.centerize();
		mFightButton.position = new Vector3((mTradeButton.position.x+mFightButton.width), -mEquipButton.height/2);

		mTopInfoParent = new UIObject();
		// This first position is overwritten once the scale is known.
		mTopInfoParent.position = new Vector3(mBetButton.position.x+(mBetButton.width/2), mBetButton.position.y);

		mBoostButton.parentUIObject = mTopInfoParent;
		mEquipButton.parentUIObject = mTopInfoParent;
		mBetButton.parentUIObject = mTopInfoParent;
		mMovesButton.parentUIObject = mTopInfoParent;
		mTradeButton.parentUIObject = mTopInfoParent;
		mFightButton.parentUIObject = mTopInfoParent;

		mBoostButton.onTouchUpInside += OnBoostPressed;
		mEquipButton.onTouchUpInside += OnEquipPressed;
		mBetButton.onTouchUpInside += OnBetPressed;
		mMovesButton.onTouchUpInside += OnMovesPressed;
		mTradeButton.onTouchUpInside += OnTradePressed;
		mFightButton.onTouchUpInside += OnFightPressed;

		mBuyCreditsButton.onTouchUpInside += OnBuyPressed;
		mMoreGamesButton.onTouchUpInside += OnMoreGamesPressed;
		mBackButton.onTouchUpInside += OnBackPressed;

		// With six tabs 200 wide on a 960-wide screen, the total is 1200 and the scale is 960/1200
		// = 0.8; rows that already fit keep a scale of 1. checkWidth is a float, so the division
		// is not integer division.
		float checkWidth = mBoostButton.width+mEquipButton.width+mBetButton.width+mMovesButton.width+mTradeButton.width+mFightButton.width;
		float boostInfoScale = 1;
		if(checkWidth > Screen.width)
		{
			boostInfoScale = Screen.width/checkWidth;
		}

		checkWidth = checkWidth * boostInfoScale;
		mTopInfoParent.localScale = new Vector3(boostInfoScale, boostInfoScale, boostInfoScale);
		Debug.Log(boostInfoScale);
		// Centres the row horizontally and drops it by half the scaled tab height so it touches
		// the top edge: a height of 80 at scale 0.8 gives y = −32.
		mTopInfoParent.position = new Vector3(Screen.width/2, -mBetButton.height*boostInfoScale/2);

		mCreditsHolder = ScriptableObject.CreateInstance<XArmXCreditsDisplay>();
		mCreditsHolder.Constructor(new Hashtable() {{"toolkit", GetToolkitByFilename("X-Credit.png")}});
		mCreditsHolder.credits = Globals.XARM_PLAYER.credits;
		// Placed at fixed offsets from the Buy Credits button, scaled by UI.instance.hdMultiplier.
		mCreditsHolder.position = new Vector3(mCreditsHolder.width/2 - 55*UI.instance.hdMultiplier, mBuyCreditsButton.position.y + 40*UI.instance.hdMultiplier);

		Globals.BUTTON_SETTOUCHANIMATIONS(mBackButton); 
		Globals.BUTTON_SETTOUCHANIMATIONS(mBuyCreditsButton); 

		Globals.BUTTON_SETTOUCHANIMATIONS(mBoostButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mEquipButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mBetButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mMovesButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mTradeButton);
		Globals.BUTTON_SETTOUCHANIMATIONS(mFightButton);

		Globals.BUTTON_SETTOUCHANIMATIONS(mMoreGamesButton); 
	}

	/// <summary>
	/// Calls the base first, then disables all nine buttons.
	/// </summary>
	public override void HideSelectors()
	{
		base.HideSelectors();
		mBackButton.touchEnabled = false;
		mBuyCreditsButton.touchEnabled = false;

		mBoostButton.touchEnabled = false;
		mEquipButton.touchEnabled = false;
		mBetButton.touchEnabled = false;
		mMovesButton.touchEnabled = false;
		mTradeButton.touchEnabled = false;
		mFightButton.touchEnabled = false;

		mMoreGamesButton.touchEnabled = false;
	}
	public override void ShowSelectors()
	{
		base.ShowSelectors();
		mBackButton.touchEnabled = true;
		mBuyCreditsButton.touchEnabled = true;

		mBoostButton.touchEnabled = true;
		mEquipButton.touchEnabled = true;
		mBetButton.touchEnabled = true;
		mMovesButton.touchEnabled = true;
		mTradeButton.touchEnabled = true;
		mFightButton.touchEnabled = true;

		mMoreGamesButton.touchEnabled = true;

		// Keeps the selected tab untappable after everything else is re-enabled.
		if(mCurrentTab != null)
		{
			mCurrentTab.touchEnabled = false;
		}
	}

	/// <summary>
	/// Covers five tabs; Fight and mCurrentTab are left unchanged.
	/// </summary>
	public void PauseAllTabs(bool aBool)
	{
		mBoostButton.touchEnabled = !aBool;
		mEquipButton.touchEnabled = !aBool;
		mBetButton.touchEnabled = !aBool;
		mMovesButton.touchEnabled = !aBool;
		mTradeButton.touchEnabled = !aBool;
	}

	public void PauseBoost(bool aBool)
	{
		// mCurrentTab is set whatever aBool is, so a later ShowSelectors disables this tab even
		// after an unpause.
		mBoostButton.touchEnabled = !aBool;
		mCurrentTab = mBoostButton;
	}
	public void PauseEquip(bool aBool)
	{
		mEquipButton.touchEnabled = !aBool;
		mCurrentTab = mEquipButton;
	}
	public void PauseBet(bool aBool)
	{
		mBetButton.touchEnabled = !aBool;
		mCurrentTab = mBetButton;
	}
	public void PauseMoves(bool aBool)
	{
		mMovesButton.touchEnabled = !aBool;
		mCurrentTab = mMovesButton;
	}
	public void PauseTrade(bool aBool)
	{
		mTradeButton.touchEnabled = !aBool;
		mCurrentTab = mTradeButton;
	}

	//---------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------
	private void OnBackPressed(UIButton u)
	{
		// Each handler drops the pressed UIButton and raises its matching event only when it has
		// subscribers.
		if(onBack != null)
		{
			onBack();
		}
	}

	private void OnBoostPressed(UIButton u)
	{
		if(onBoost != null)
		{
			onBoost();
		}
	}

	private void OnEquipPressed(UIButton u)
	{
		if(onEquip != null)
		{
			onEquip();
		}
	}

	private void OnBetPressed(UIButton u)
	{
		if(onBet != null)
		{
			onBet();
		}
	}

	private void OnMovesPressed(UIButton u)
	{
		if(onMoves != null)
		{
			onMoves();
		}
	}

	private void OnTradePressed(UIButton u)
	{
		if(onTrade != null)
		{
			onTrade();
		}
	}
	
	private void OnFightPressed(UIButton u)
	{
		if(onFight != null)
		{
			onFight();
		}
	}

	private void OnBuyPressed(UIButton u)
	{
		if(onBuyCredits != null)
		{
			onBuyCredits();
		}
	}

	private void OnMoreGamesPressed(UIButton u)
	{
		if(onMoreGames != null)
		{
			onMoreGames();
		}
	}
}
