/*
 * Builds the fighter purchase screen: a header that fades, a back/next selector, a five-stat bar
 * view, the fighter name, the player's credit balance, a cost display, and Back and Buy Now
 * buttons. Constructor creates and places everything once, then groups the bar view, name and cost
 * under one parent that is scaled to fit between the header and the Buy Now button. Button presses
 * are passed on through the onBuyNowPressed and onBackPressed events, and the stat, cost and
 * selector properties let the owner feed in fighter data. Hide removes everything visible, while
 * HideSelectors and ShowSelectors only switch input off and on.
 */
using System.Collections;
using UnityEngine;
using Easing;

public class ChooseFighterScreen : XArmScreen
{
    public delegate void VoidDelegate();

    public event VoidDelegate onBuyNowPressed;
    public event VoidDelegate onBackPressed;

    protected XArmFiveBarView mFiveBarView;
	protected UIGameObject mFighterName;
    protected UIGameObject mFighterFightingStyle;

	protected XArmBackNextSelector mBackNextSelector;

	protected XArmXCreditsDisplay mCreditsHolder;
    protected XArmXCreditsDisplay mCostHolder;

    protected UIButton mBuyNowButton;
    protected UIButton mBackButton;

    protected UISprite mTitle;
    protected UIObject mMiddleStuffParent;

    public ChooseFighterScreen(){}

    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);

    	mTitle = GetToolkitByFilename("Header_PurchaseYourFighter.png").addSprite("Header_PurchaseYourFighter.png");
    	mTitle.positionFromTopLeft(0,0);
    	mTitle.alphaFromTo(1,0, 1, Easing.Sinusoidal.easeOut);

		mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mBackNextSelector.Constructor(new Hashtable(){{"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")}});

    	mFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
        mFiveBarView.Constructor(new Hashtable(){
			{"toolkit", GetToolkitByFilename("StatusBar_FillOrangeSmall.png")},
			{"bar","StatusBar_FillOrangeSmall.png"},
			{"border","StatusBar_BGOrangeSmall.png"}
			});
		
		// Places the bar view at width minus width/2.2, about 55% across the screen; on a
		// 1024-wide screen this is 1024 - 465.45 ≈ 558.5.
		mFiveBarView.x = (Screen.width-Screen.width/2.2f);
        // Y is negative below the top edge in this layout; with a screen 768 high and a view
        // height of 200 this gives -384 - 100 = -484.
        mFiveBarView.y = -Screen.height/2-mFiveBarView.height/2f;
        mFiveBarView.HideStatsCount();
		
        mFighterName = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.MiddleLeft, TextAlignment.Left, 32);
        // The offset is scaled by hdMultiplier, so when it is 2 the name sits 132 units left of
        // and 10 units up from the bar view's position.
        mFighterName.position = mFiveBarView.position + new Vector3(-66f*UI.instance.hdMultiplier, 5f*UI.instance.hdMultiplier,0);

		mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png", 0, 0);
		mBackButton.centerize();
		// After centerize the position is the button's centre, so this puts the button flush in
		// the top-right corner.
		mBackButton.position = new Vector3(Screen.width - mBackButton.width/2f, -mBackButton.height/2f,0);

		mCreditsHolder = ScriptableObject.CreateInstance<XArmXCreditsDisplay>();
		mCreditsHolder.Constructor(new Hashtable(){{"toolkit", GetToolkitByFilename("X-Credit.png")}});
		mCreditsHolder.credits = Globals.XARM_PLAYER.credits;
		// The credits display sits just left of the back button along the top edge, because both
		// widths are subtracted from the screen width.
		mCreditsHolder.position = new Vector3(Screen.width - mCreditsHolder.width - mBackButton.width, -mCreditsHolder.height/2f ,0);

        mCostHolder = ScriptableObject.CreateInstance<XArmXCreditsDisplay>();
		mCostHolder.Constructor(new Hashtable(){{"toolkit", GetToolkitByFilename("X-Credit.png")}});
        mCostHolder.position = mFiveBarView.position + new Vector3(-66f*UI.instance.hdMultiplier, mFiveBarView.height,0);

        mBuyNowButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"), "BuyNow_Up.png", "BuyNow_Down.png", 0, 0);
		mBuyNowButton.centerize();
		// The Buy Now button's centre is a fifth of its width right of the screen's middle, and
		// its bottom edge lies on the bottom of the screen.
		mBuyNowButton.position = new Vector3(Screen.width/2 + (mBuyNowButton.width/5f), -Screen.height + mBuyNowButton.height/2f, 0);
		
    	Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBuyNowButton);
        mBuyNowButton.onTouchUpInside += OnBuyNowPressed;
		
    	Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBackButton);
        mBackButton.onTouchUpInside += OnBackPressed;


		//Making all the middle stuff scale
		mMiddleStuffParent = new UIObject();
		mMiddleStuffParent.position = new Vector3(Screen.width/2f, -Screen.height/2f,0);

		// Reparenting the bar view's and cost display's parent objects, and the name block, under
		// mMiddleStuffParent lets the single localScale below shrink them together around the
		// screen centre.
		mFiveBarView.parent.parentUIObject = mMiddleStuffParent;
		mFighterName.parentUIObject = mMiddleStuffParent;
		mCostHolder.parent.parentUIObject = mMiddleStuffParent;

		// The height to fit is the bar view height, taken as an absolute value because it may be
		// negative, plus a 40-unit gap scaled by hdMultiplier, plus the cost display height.
		float totalHeight = Mathf.Abs(mFiveBarView.height) + 40*UI.instance.hdMultiplier +  mCostHolder.height;
		float availableSpace = Screen.height - mTitle.height - mBuyNowButton.height;
		// Example: a 768 screen with a 100 title and an 80 button leaves 588; a 600 stack gives a
		// ratio of 0.98 and shrinks slightly, while a 400 stack gives 1.47, which is clamped to 1
		// so the content is never enlarged.
		float ratio = availableSpace/totalHeight;
		if(ratio > 1)
		{
			ratio = 1;
		}
		mMiddleStuffParent.localScale = new Vector3(ratio, ratio, 1);

		//certain objects need to be forced back to 1
		mFiveBarView.parent.localScale = new Vector3(1,1,1);
		mCostHolder.parent.localScale = new Vector3(1,1,1);

		// The display only holds the number it was last given, so call this again whenever
		// Globals.XARM_PLAYER.credits changes.
		RefreshCredits();
    }
    
    public override void Execute(int aStep)
    {
    	base.Execute(aStep);
    	
    	// Only the bar view is advanced here, alongside the base screen update.
    	mFiveBarView.Execute(aStep);

    }
    
    public void RefreshCredits()
    {
		mCreditsHolder.credits = Globals.XARM_PLAYER.credits; 
    }
    
    public void SetFighterName(string s)
    {
		// Writes straight to the TextMesh on the name block's client object.
		mFighterName.client.GetComponent<TextMesh>().text = s;
    }
    
    void OnBuyNowPressed(UIButton u)
    {
    	// When nobody has subscribed, a press does nothing.
    	if(onBuyNowPressed != null)
    	{
    		onBuyNowPressed();
    	}
    }
    
    void OnBackPressed(UIButton u)
    {
    	if(onBackPressed != null)
    	{
    		onBackPressed();
    	}
    }
    
    public override void Hide()
    {
		mBackNextSelector.hidden = true;
		mFiveBarView.hidden = true;
		mCreditsHolder.hidden = true;
		// The title is faded rather than hidden, with its alpha going to 0 over 0.3 on an ease-in.
		mTitle.alphaTo(.3f, 0, Easing.Sinusoidal.easeIn);
		mFighterName.hidden = true;
		mCostHolder.hidden = true;
		
		// The buttons go through the shared animated removal helper instead of being hidden.
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
		Globals.BUTTON_ANIMATEREMOVE(mBuyNowButton);
    }
    
    public void HideSelectors()
    {
    	// Input is switched off on the selector and both buttons without hiding them;
    	// ShowSelectors switches it back on.
    	mBackNextSelector.enabled = false;
    	mBuyNowButton.touchEnabled = false;
    	mBackButton.touchEnabled = false;
    }

    public void ShowSelectors()
    {
        mBackNextSelector.enabled = true;
        mBuyNowButton.touchEnabled = true;
        mBackButton.touchEnabled = true;
    }
    
    /// <summary>
    /// Returns the displayed balance, which matches Globals.XARM_PLAYER.credits only as of the last
    /// RefreshCredits.
    /// </summary>
    public int playerCredits
    {
    	get
    	{
			return mCreditsHolder.credits;	
		}
    }

    /// <summary>
    /// The cost is only stored in its display; the screen itself never compares it with
    /// playerCredits.
    /// </summary>
    public int costCredits
    {
        get
        {
            return mCostHolder.credits;
        }
        set
        {
            mCostHolder.credits = value;
        }
    }

    public XArmBackNextSelector selector
    {
        get
        {
            return mBackNextSelector;
        }
    }

	/// <summary>
	/// The five stat properties pass straight through to the bar view.
	/// </summary>
	public float stamina
	{
		get
		{
			return mFiveBarView.stamina;
		}
		set
		{
			mFiveBarView.stamina = value;
		}
	}

	public float strength
	{
		get
		{
			return mFiveBarView.strength;
		}
		set
		{
			mFiveBarView.strength = value;
		}
	}

	public float punching
	{
		get
		{
			return mFiveBarView.punching;
		}
		set
		{
			mFiveBarView.punching = value;
		}
	}

	public float kicking
	{
		get
		{
			return mFiveBarView.kicking;
		}
		set
		{
			mFiveBarView.kicking = value;
		}
	}

	public float mental
	{
		get
		{
			return mFiveBarView.mental;
		}
		set
		{
			mFiveBarView.mental = value;
		}
	}
}
