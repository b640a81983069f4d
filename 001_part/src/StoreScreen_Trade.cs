/*
 * Shows a fighter trade page with a fighter name, a five-bar stats view, a credits cost display, a
 * back/next selector and a buy-now button. Constructor places the name, cost and stats around a
 * shared parent at screen centre. It then scales that group down when the screen is too short. The
 * stat properties read and write the bar view directly, and Execute passes each step on to it so
 * that it can update.
 */
using UnityEngine;
using System.Collections;

public class StoreScreen_Trade : StoreScreen 
{
	public delegate void VoidDelegate();
	public event VoidDelegate onBuyNowPressed;

	protected XArmFiveBarView mFiveBarView;
	protected XArmBackNextSelector mBackNextSelector;
	protected XArmXCreditsDisplay mCostHolder;
	protected UIGameObject mFighterName;
	protected UIButton mBuyNowButton;
	
	protected UIObject mMiddleStuffParent;
	
	override public void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);

		mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mBackNextSelector.Constructor( new Hashtable{{"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")}});

		mFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
		mFiveBarView.Constructor( new Hashtable{{"toolkit", GetToolkitByFilename("StatusBar_FillOrangeSmall.png")},
													 {"bar", "StatusBar_FillOrangeSmall.png"},
													 {"border", "StatusBar_BGOrangeSmall.png"}});
		
		// Puts the bar view's left edge at about 55% of the screen width (1 - 1/2.2) and centres
		// it vertically just below the middle.
		mFiveBarView.x = Screen.width - Screen.width/2.2f;
		mFiveBarView.y = - Screen.height/2 - mFiveBarView.height/2;
		mFiveBarView.HideStatsCount();
		
		mFighterName = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.LowerLeft, TextAlignment.Left, 32);
		// The name and cost are placed from the bar view's position before reparenting, at a left
		// offset of 66 scaled units; the cost is one bar-view height above it.
		mFighterName.position = mFiveBarView.position + new Vector3(-66 * UI.instance.hdMultiplier, 5 * UI.instance.hdMultiplier, 0);

		mCostHolder = ScriptableObject.CreateInstance<XArmXCreditsDisplay>();
		mCostHolder.Constructor( new Hashtable{{"toolkit", GetToolkitByFilename("X-Credit.png")}});
		mCostHolder.position = mFiveBarView.position + new Vector3(-66 * UI.instance.hdMultiplier, mFiveBarView.height, 0);
		
		mBuyNowButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"), "BuyNow_Up.png", "BuyNow_Down.png");
		mBuyNowButton.centerize();
		mBuyNowButton.position = new Vector3(Screen.width/2, -Screen.height + mBuyNowButton.height/2, 0);
		mBuyNowButton.onTouchUpInside += OnBuyNowPressed;
		
		// The bar view, name and cost hang from this centred parent so that they can be scaled as
		// one group; the selector and button are not attached.
		mParent = new UIObject();
		mParent.position = new Vector3(Screen.width/2, -Screen.height/2, 0);
		
		mFiveBarView.parent.parentUIObject = mParent;
		mFighterName.parentUIObject = mParent;
		mCostHolder.parent.parentUIObject = mParent;
		
		// The space needed runs from the name down to the buy button plus three button heights.
		// For example, a gap of 240 with an 80-high button needs 480; on a 400-high screen the
		// group is scaled to about 0.83, and it never grows above 1.
		float heightWeNeed = Mathf.Abs(mFighterName.position.y - mBuyNowButton.position.y) + mBuyNowButton.height * 3;
		float scale = 1;
		if (Screen.height < heightWeNeed)
		{
			scale = Screen.height/heightWeNeed;
		}
		mParent.localScale = new Vector3(scale, scale, 1);
		
		// Resets the children's own scale to 1, so that the parent's scale is the only one that
		// applies.
		mFiveBarView.parent.localScale = new Vector3(1,1,1);
		mCostHolder.parent.localScale = new Vector3(1,1,1);
		
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBuyNowButton);
	}

	public override void DestroyObject()
	{
		mBackNextSelector.DestroyObject();
		mFiveBarView.DestroyObject();
		mFighterName.destroy(); 
		mBuyNowButton.destroy();
		mCostHolder.DestroyObject();
		mMiddleStuffParent = null;
		base.DestroyObject();
	}
	
	public override void Hide()
	{
		mBackNextSelector.hidden = true;
		mFiveBarView.hidden = true;
		mFighterName.hidden = true; 
		mCostHolder.hidden = true;
		// The buy button is removed through the shared animation helper instead of having its
		// hidden flag set.
		Globals.BUTTON_ANIMATEREMOVE(mBuyNowButton);
	}
	
	public override void HideSelectors()
	{
		mBackNextSelector.enabled = false;
		mBuyNowButton.touchEnabled = false;
	}
	
	public override void ShowSelectors()
	{
		mBackNextSelector.enabled = true;
		mBuyNowButton.touchEnabled = true;
	}
	
	private void OnBuyNowPressed(UIButton u)
	{
		if (onBuyNowPressed != null)
		{
			onBuyNowPressed();
		}
	}

	public XArmBackNextSelector selector
	{
		get{return mBackNextSelector;}
	}
		
	/// <summary>
	/// Advances the bar view each step after the base update.
	/// </summary>
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		mFiveBarView.Execute(aStep);
	}
	
	public void SetFighterName(string s)
	{
		mFighterName.client.GetComponent<TextMesh>().text = s;
	}
	
	public void SetFighterCost(int s)
	{
		// The cost is handed to the credits display as a number, and that display formats it.
		mCostHolder.credits = s;
	}

	public float stamina
	{
		get{return mFiveBarView.stamina;}
		set{mFiveBarView.stamina = value;}		
	}
	
	public float strength
	{
		get{return mFiveBarView.strength;}
		set{mFiveBarView.strength = value;}		
	}	
	
	public float punching
	{
		get{return mFiveBarView.punching;}
		set{mFiveBarView.punching = value;}		
	}	
	
	public float kicking
	{
		get{return mFiveBarView.kicking;}
		set{mFiveBarView.kicking = value;}	
	}	
	
	public float mental
	{
		get{return mFiveBarView.mental;}
		set{mFiveBarView.mental = value;}	
	}
}
