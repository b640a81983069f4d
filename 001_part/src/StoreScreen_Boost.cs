/*
 * Store screen for boosts, showing a buy button, a back/next selector, two overlaid five-stat bar
 * views, and name, description and cost labels. SetFiveBars fills the orange base bars with
 * current stats. The stat properties then set the yellow bar view to base plus boost, so the base
 * must be set first. Execute forwards each step to both bar views, and the buy button only raises
 * onBuyPressed.
 */
using System.Collections;
using UnityEngine;

public class StoreScreen_Boost : StoreScreen
{
    
    protected XArmBackNextSelector mBackNextSelector;
        
    protected UIButton mBuyBoostButton;
    
    protected XArmFiveBarView mFiveBarView;
    
    protected XArmFiveBarView mBoostFiveBarView;
    
    protected UIGameObject mBoostName;

    protected UIGameObject mBoostDescription;
    
    protected UIGameObject mBoostCost;
    
    protected UISprite mCostGraphic;
    
    
    public StoreScreen_Boost() : 
            base()
    {
    }
    
    public event StoreScreen_Boost.VoidDelegate onBuyPressed;
    
    
    /// <summary>
    /// The base teardown runs before the bar views, labels, cost graphic and button are destroyed;
    /// three label fields are then cleared.
    /// </summary>
    public override void DestroyObject()
    {
        
        base.DestroyObject();
        mBackNextSelector.DestroyObject();
        mFiveBarView.DestroyObject();
        mBoostFiveBarView.DestroyObject();
        mBoostName.destroy();
        mBoostCost.destroy();
        mBoostDescription.destroy();
        mCostGraphic.destroy();
        mBuyBoostButton.destroy();
        mBoostName = null;
        mBoostCost = null;
        mBoostDescription = null;
    }
    
    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);
        mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
        mBackNextSelector.Constructor(new Hashtable() 
		                              { {"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")} });
		mBuyBoostButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"),
                                           "BuyNow_Up.png", "BuyNow_Down.png", 0, 0);
		mBuyBoostButton.centerize();
		mBuyBoostButton.position = new Vector3(Screen.width / 2, -Screen.height + mBuyBoostButton.height / 2, 0);
		mBuyBoostButton.onTouchUpInside += OnBuyPressed;
        
        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBuyBoostButton);
        
        mFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
        mFiveBarView.Constructor(new Hashtable() 
		                         { {"toolkit", GetToolkitByFilename("StatusBar_FillOrangeSmall.png")}, { "bar", "StatusBar_FillOrangeSmall.png" }, { "border", "StatusBar_BGOrangeSmall.png" } });
		
		// x = width - width/2.2, about 0.545 of the width (261.8 on a 480-wide screen); y sits
		// half a bar height plus 20 scaled units below the middle.
		mFiveBarView.x = Screen.width - Screen.width / 2.2f;
        mFiveBarView.y = -(Screen.height / 2) - (mFiveBarView.height/2)-20*UI.instance.hdMultiplier;
        mFiveBarView.HideStatsCount();
		
        mFiveBarView.RemoveBackgrounds();
        
        mBoostFiveBarView = ScriptableObject.CreateInstance<XArmFiveBarView>();
        mBoostFiveBarView.Constructor(new Hashtable() 
		                         { {"toolkit", GetToolkitByFilename("StatusBar_FillOrangeSmall.png")}, { "bar", "StatusBar_FillYellowSmall.png" }, { "border", "StatusBar_BGOrangeSmall.png" } });
		
		// The boost view copies the base view's x and y, including the base view's height, so its
		// yellow bars line up with the orange ones. z is shifted by 5 so the two layers sit at
		// different depths.
		mBoostFiveBarView.x = Screen.width - Screen.width / 2.2f;
        mBoostFiveBarView.y = -(Screen.height / 2) - (mFiveBarView.height/2)-20*UI.instance.hdMultiplier;
        mBoostFiveBarView.z += 5;
        mBoostFiveBarView.HideStatsCount();
		mBoostFiveBarView.DisableText();
        
        
        mBoostName = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrBldCnd", Fonts.COLOR_WHITE,
        TextAnchor.MiddleLeft, TextAlignment.Left, 24);
        mBoostName.position = mFiveBarView.position + new Vector3(-66*UI.instance.hdMultiplier,38*UI.instance.hdMultiplier,0);
        
        mBoostDescription = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrRoman", Fonts.COLOR_WHITE,
        TextAnchor.MiddleLeft, TextAlignment.Left, 14);
        mBoostDescription.position = mBoostName.position + new Vector3(0,-22*UI.instance.hdMultiplier,0);
        
        mBoostCost = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrRoman", Fonts.COLOR_WHITE,
        TextAnchor.MiddleLeft, TextAlignment.Left, 14);
        mBoostCost.position = mBoostDescription.position + new Vector3(45*UI.instance.hdMultiplier,-18*UI.instance.hdMultiplier,0);
        
        mCostGraphic = GetToolkitByFilename("MISC---X-Cost.png").addSprite("MISC---X-Cost.png",0,0);
        mCostGraphic.position = mBoostCost.position + new Vector3(-45*UI.instance.hdMultiplier,8*UI.instance.hdMultiplier,0);
        
        // mParent groups the bars and labels at screen centre so the block scales as one; the buy
        // button and selector are not parented to it.
        mParent = new UIObject();
        mParent.position = new Vector3(Screen.width/2f,-Screen.height/2f,0);
        mFiveBarView.parent.parentUIObject = mParent;
        mBoostFiveBarView.parent.parentUIObject = mParent;
        
        mBoostName.parentUIObject = mParent;
        mBoostDescription.parentUIObject = mParent;
        mBoostCost.parentUIObject = mParent;
        mCostGraphic.parentUIObject = mParent;

        // The needed height is the gap from the name label to the buy button plus three button
        // heights. The group shrinks only when the screen is shorter: a 300 gap, a 40-high button
        // and a 320-high screen give 420 and a scale of 320/420, about 0.76.
        float height = Mathf.Abs(mBoostName.position.y-mBuyBoostButton.position.y)+ mBuyBoostButton.height*3;
        float scaleDown =1;
        if(Screen.height<height)
        {
            scaleDown = Screen.height/height;
            
        }
        
        mParent.localScale = new Vector3(scaleDown,scaleDown,1);
        // The bar views' own parents are set back to unit local scale after the group scale is
        // applied.
        mBoostFiveBarView.parent.localScale = new Vector3(1,1,1);
        mFiveBarView.parent.localScale = new Vector3(1,1,1);

        // Placeholder texts shown until the caller sets real values.
        SetBoostName("Some Boost");
        SetBoostDescription("Some Boost Description");
        SetBoostCost("1000");


    }

    /// <summary>
    /// Both bar views step ahead of the base screen's own Execute, with the same step value.
    /// </summary>
    public override void Execute(int aStep)
    {
        mFiveBarView.Execute(aStep);
        mBoostFiveBarView.Execute (aStep);
        base.Execute(aStep);
    }

    /// <summary>
    /// Unlike the bet screen, these overrides do not call the base hooks.
    /// </summary>
    public override void HideSelectors()
    {
        mBuyBoostButton.touchEnabled = false;
        mBackNextSelector.enabled = false;
    }

    public override void ShowSelectors()
    {
        mBuyBoostButton.touchEnabled = true;
        mBackNextSelector.enabled = true;
    }

    private void OnBuyPressed(UIButton b)
    {
        if(onBuyPressed!=null)
            onBuyPressed();
    }
    
    public void SetBoostDescription(string s)
    {
        mBoostDescription.client.GetComponent<TextMesh>().text = s;
    }
    
    public void SetBoostName(string s)
    {
        // Only the name is URL-unescaped; description and cost are shown as passed.
        mBoostName.client.GetComponent<TextMesh>().text = WWW.UnEscapeURL(s);
    }
    
    public void SetBoostCost(string s)
    {
        mBoostCost.client.GetComponent<TextMesh>().text = s;
    }

    /// <summary>
    /// Sets the base bars only; call it before the boost properties, which read these values.
    /// </summary>
    public void SetFiveBars(int aStamina, int aKicking, int aPunching, int aMental, int aStrength)
    {
        mFiveBarView.stamina = aStamina;
        mFiveBarView.kicking = aKicking;
        mFiveBarView.punching = aPunching;
        mFiveBarView.mental = aMental;
        mFiveBarView.strength = aStrength;
    }
    
    
    public XArmBackNextSelector selector
    {
        get
        {
            return mBackNextSelector;
        }
    }

    /// <summary>
    /// The setter stores base plus the given boost, and the getter returns that total. With base
    /// stamina 3, setting stamina to 2 shows 5, and reading stamina then gives 5, not 2. The other
    /// four stats follow the same pattern.
    /// </summary>
    public float stamina
    {
        get
        {
            return mBoostFiveBarView.stamina;
        }
        set
        {
            mBoostFiveBarView.stamina = mFiveBarView.stamina + value;
        }
    }

    public float strength
    {
        get
        {
            return mBoostFiveBarView.strength;
        }
        set
        {
            mBoostFiveBarView.strength = mFiveBarView.strength + value;
        }
    }

    public float punching
    {
        get
        {
            return mBoostFiveBarView.punching;
        }
        set
        {
            mBoostFiveBarView.punching = mFiveBarView.punching + value;
        }
    }

    public float kicking
    {
        get
        {
            return mBoostFiveBarView.kicking;
        }
        set
        {
            mBoostFiveBarView.kicking = mFiveBarView.kicking + value;
        }
    }

    public float mental
    {
        get
        {
            return mBoostFiveBarView.mental;
        }
        set
        {
            mBoostFiveBarView.mental = mFiveBarView.mental + value;
        }
    }

    /// <summary>
    /// Signature of onBuyPressed.
    /// </summary>
    public delegate void VoidDelegate();
}
