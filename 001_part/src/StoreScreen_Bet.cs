/*
 * Store screen for betting. A buy button and a back/next selector sit on screen, while the two
 * pick buttons, their name labels and a prompt share one holder object. That holder slides between
 * a parked spot off screen and screen centre. ChangeState swaps between the two modes: the select
 * state shows the buy button and parks the holder, while the bet state shows the pick buttons,
 * hides the buy button and slides the holder in. Button presses only raise the screen's events,
 * and subscribers act on them.
 */
using System.Collections;
using UnityEngine;

public class StoreScreen_Bet : StoreScreen
{
    /// <summary>
    /// State ids accepted by ChangeState; any other value changes nothing.
    /// </summary>
    public const int STATE_SELECT = 0;

    public const int STATE_BET = 1;

    
    protected UIButton mBetLeftButton;
    
    protected UIButton mBetRightButton;
    
    protected UIGameObject mBetRightText;
    
    protected UIGameObject mBetLeftText;

    protected UIGameObject mPredictText;
    
    protected XArmBackNextSelector mBackNextSelector;
    
    protected UIButton mBuyNowButton;
    
    protected UIObject mBetHolder;
    
    protected Vector3 mBetHolderInPosition;
    
    protected Vector3 mBetHolderOutPositionOffset;

    /// <summary>
    /// Guards DestroyObject so repeated calls tear down the child UI only once.
    /// </summary>
    protected bool mDestroyed = false;
    
    
    public StoreScreen_Bet() : 
            base()
    {
    }
    
    public event StoreScreen_Bet.VoidDelegate onBuy;
    
    public event StoreScreen_Bet.VoidDelegate onWatch;
    
    public event StoreScreen_Bet.VoidDelegate onLeftChosen;
    
    public event StoreScreen_Bet.VoidDelegate onRightChosen;
    
    
    /// <summary>
    /// Write-only; sets the label above the left pick button and needs Constructor to have run
    /// first.
    /// </summary>
    public string leftName
    {
        set
        {
            mBetLeftText.client.GetComponent<TextMesh>().text = value;
        }
    }
    
    public string rightName
    {
        set
        {
            mBetRightText.client.GetComponent<TextMesh>().text = value;
        }
    }

    public override void DestroyObject()
    {
        if(!mDestroyed)
        {
            mDestroyed = true;
            mBuyNowButton.destroy();
            mBetLeftText.destroy();
            mBetLeftButton.destroy();
            mBetRightText.destroy();
            mBetRightButton.destroy();
            mPredictText.destroy();
            mBackNextSelector.DestroyObject();
            // The base teardown runs last and inside the guard, so it also happens only once.
            base.DestroyObject();
        }
    }
    
    public override void Constructor(Hashtable aObject)
    {
        base.Constructor(aObject);
        // The offset is a full screen height plus 48 scaled units. Subtracted from the centre
        // position, it parks the holder below the bottom edge: a height of 480 with multiplier 1
        // gives a parked y of -240 - 528 = -768.
        mBetHolderOutPositionOffset = new Vector3(0,Screen.height + 48*UI.instance.hdMultiplier,0);
        mBetHolderInPosition = new Vector3(Screen.width/2, -Screen.height/2,0);
        mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
        mBackNextSelector.Constructor(new Hashtable() 
		                              { {"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")} });
		mBuyNowButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"),"BuyNow_Up.png","BuyNow_Down.png", 0, 0);
        mBuyNowButton.centerize();
		mBuyNowButton.onTouchUpInside += OnBuyPressed;
		// Centred horizontally with its lower edge on the bottom of the screen, since y grows
		// negative downward here.
		mBuyNowButton.position = new Vector3(Screen.width/2, -Screen.height + mBuyNowButton.height/2,0);
        mBetHolder = new UIObject();
		mBetLeftButton = UIButton.create(GetToolkitByFilename("Select_Up.png"),"Select_Up.png","Select_Down.png", 0, 0);
        mBetLeftButton.centerize();
        // Positions are relative to the holder. The left button sits one button width plus 25
        // scaled units left of its centre and the right one mirrors it. Each label sits 50 scaled
        // units above its button.
        mBetLeftButton.position = new Vector3(-mBetLeftButton.width - 25 * UI.instance.hdMultiplier, 0, 0);

        mBetLeftText = Fonts.GETTEXTBLOCK(GetToolkitByFilename("Select_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
        mBetLeftText.position = new Vector3(mBetLeftButton.position.x ,mBetLeftButton.position.y+50*UI.instance.hdMultiplier, 0);
        mBetLeftButton.parentUIObject = mBetHolder;
        mBetLeftText.parentUIObject = mBetHolder;


        mBetRightButton = UIButton.create(GetToolkitByFilename("Select_Up.png"),"Select_Up.png","Select_Down.png", 0, 0);
        mBetRightButton.centerize();
        mBetRightButton.position = new Vector3(mBetRightButton.width + 25 * UI.instance.hdMultiplier, 0, 0);

        mBetRightText = Fonts.GETTEXTBLOCK(GetToolkitByFilename("Select_Up.png"), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
        mBetRightText.position = new Vector3(mBetRightButton.position.x ,mBetRightButton.position.y+50*UI.instance.hdMultiplier, 0);
        
        mBetRightButton.parentUIObject = mBetHolder;
        mBetRightText.parentUIObject = mBetHolder;

		mBetRightButton.onTouchUpInside += OnRightButton;
		mBetLeftButton.onTouchUpInside += OnLeftButton;

        mPredictText = Fonts.GETTEXTBLOCK(GetToolkitByFilename("Select_Up.png"), "sqrBldCnd", Fonts.COLOR_ORANGE, TextAnchor.UpperCenter, TextAlignment.Center, 20);
        mPredictText.client.GetComponent<TextMesh>().text = "PREDICT A VICTOR!";
        mPredictText.position = new Vector3(0 ,mBetRightButton.position.y + 10 * UI.instance.hdMultiplier, 0);
        mPredictText.parentUIObject = mBetHolder;

        // The holder starts parked and the pick buttons hidden, which matches the select state.
        mBetHolder.position = mBetHolderInPosition - mBetHolderOutPositionOffset;
		
		mBetRightButton.hidden = true;
		mBetLeftButton.hidden = true;
        
        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBetRightButton);
        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mBetLeftButton);
        Globals.BUTTON_SETTOUCHANIMATIONS(mBuyNowButton);
    }
	
	public void ChangeState(int aState)
	{
        Debug.Log("CHANGING STATE!"+aState);
        switch(aState)
        {
        case STATE_BET:
            mBetRightButton.hidden = false;
            mBetLeftButton.hidden = false;
			mBuyNowButton.hidden = true;
            // Both branches tween the holder over half a second with a sinusoidal ease-out;
            // repeating a state just re-targets the spot the holder already holds.
            mBetHolder.positionTo(.5f, mBetHolderInPosition, Easing.Sinusoidal.easeOut);
        break;
        case STATE_SELECT:
            mBetRightButton.hidden = true;
            mBetLeftButton.hidden = true;
            mBuyNowButton.hidden = false;
            mBetHolder.positionTo(.5f, mBetHolderInPosition-mBetHolderOutPositionOffset, Easing.Sinusoidal.easeOut);    
        break;
        }
        
        
	}

    /// <summary>
    /// Turns off input on the selector and buy button but leaves the pick buttons touchable.
    /// </summary>
    public override void HideSelectors()
    {
        mBackNextSelector.enabled = false;
        mBuyNowButton.touchEnabled = false;
        base.HideSelectors();
    }

    public override void ShowSelectors()
    {
        mBuyNowButton.touchEnabled = true;
        mBackNextSelector.enabled = true;
        base.ShowSelectors();
    }


    public XArmBackNextSelector selector
    {
        get
        {
            return mBackNextSelector;
        }
    }

    
    private void OnBuyPressed(UIButton u)
    {
        if(onBuy!=null)
            onBuy();
    }
    
	private void OnWatchPressed(UIButton u)
	{
		if(onWatch!=null)
			onWatch();
	}
	
    private void OnLeftButton(UIButton u)
    {
        if(onLeftChosen != null)
            onLeftChosen();
    }
    
    private void OnRightButton(UIButton u)
    {
        if(onRightChosen != null)
            onRightChosen();
    }
    
    /// <summary>
    /// Fades the buy button to zero alpha and parks the holder, but leaves the pick buttons' hidden
    /// flags as they were.
    /// </summary>
    public override void Hide()
    {
		base.Hide();
        mBackNextSelector.hidden = true;
        
        mBuyNowButton.alphaTo(.5f, 0f, Easing.Sinusoidal.easeOut);
        mBetHolder.positionTo(.5f, mBetHolderInPosition - mBetHolderOutPositionOffset, Easing.Sinusoidal.easeOut);
        
    }

    /// <summary>
    /// Shared signature for all four events.
    /// </summary>
    public delegate void VoidDelegate();
}
