using System.Collections;
using UnityEngine;

/// <summary>
/// Title screen UI: a fight button near the bottom centre, a settings button at the top right, and
/// the credit count.
/// </summary>
public class TitleWorldScreen : XArmScreen {
    public delegate void VoidDelegate();
    /// <summary>
    /// Only onFight and onSettings are raised by buttons built here; the other handlers have no
    /// buttons in this constructor.
    /// </summary>
    public event VoidDelegate onFight, onManage, onSettings, onHelp, onBoost, onBack, onShowMoreGames;
    protected XArmXCreditsDisplay mCreditsHolder;
    protected UIButton            mFightButton;
    protected UIObject            mButtonParent;
    protected UIButton            mHelpButton;
    protected UIButton            mSettingsButton;

    public override void Constructor(Hashtable aObject) {
        base.Constructor(aObject);
        ////FIGHT BUTTON
        mFightButton = UIButton.create(GetToolkitByFilename ("Fight_Up.png")
                                        , "Fight_Up.png"
                                        , "Fight_Down.png",0,0,1);
        mFightButton.centerize ();
        // The y value is negative because this UI places y downward from the top, so this is about
        // three quarters down.
        mFightButton.position = new Vector3 (Screen.width / 2f, -Screen.height/1.3f, 0);

        
        mFightButton.onTouchUpInside += OnFightButton;
        
        mSettingsButton = UIButton.create(GetToolkitByFilename ("SETTINGS_UP.png"), "SETTINGS_UP.png", "SETTINGS_DOWN.png", 0, 0, 1); 
        // Right-aligned by subtracting its own width from the screen width.
        mSettingsButton.position = new Vector3 (Screen.width - mSettingsButton.width, 0, 0);
        mSettingsButton.onTouchUpInside += OnSettingsButton;

        ////CREDITS HOLDER
        mCreditsHolder = ScriptableObject.CreateInstance<XArmXCreditsDisplay>();
        mCreditsHolder.Constructor(new Hashtable(){{"toolkit", GetToolkitByFilename ("X-Credit.png")}});
        mCreditsHolder.credits = Globals.XARM_PLAYER.credits;
        // Offsets are scaled by hdMultiplier so the display keeps its place on high-resolution
        // screens.
        mCreditsHolder.position = new Vector3(Screen.width-130*UI.instance.hdMultiplier, 
                                              -40*UI.instance.hdMultiplier, 0);

        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mFightButton);
        Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE(mSettingsButton);
    }
    /// <summary>
    /// Only the credits and the two buttons are removed; the buttons animate out rather than
    /// vanish.
    /// </summary>
    public override void Hide() {
        mCreditsHolder.hidden = true;
        Globals.BUTTON_ANIMATEREMOVE(mFightButton);
        Globals.BUTTON_ANIMATEREMOVE(mSettingsButton);
    }
    private void OnBootcampButton (UIButton u) {
        if(onBack != null) {
            onBack();
        }
    }
    
    private void OnFightButton (UIButton sender) {
        if(onFight != null) {
            onFight();
        }
    }
    private void OnBoostButton (UIButton sender) {
        if(onBoost != null) {
            onBoost();
        }
    }
    private void OnManageButton (UIButton sender) {
        if(onManage != null) {
            onManage();
        }
    }
    private void OnSettingsButton (UIButton sender) {
        if(onSettings != null) {
            onSettings();
        }
    }
    private void OnHelpButton (UIButton sender) {
        if(onHelp != null) {
            onHelp();
        }
    }
    private void OnMoreGamesButton (UIButton sender) {
        if(onShowMoreGames != null) {
            onShowMoreGames();
        }
    }
}

/// <summary>
/// State for the title screen; it forwards the screen's events to its own listeners, and handles
/// more-games itself.
/// </summary>
public class TitleWorldState : BasicState {
    public delegate void OnTitleStateInput();
    public event OnTitleStateInput onFight, onManage, onSettings, onHelp, onBoost, onBack;

    protected TitleWorldScreen mScreen;
    protected UIButton mFightButton;
    protected UIButton mManageButton;
    protected UIButton mSettingsButton;
    protected UIButton mHelpButton;

    /// <summary>
    /// The hashtable must contain the TitleWorldScreen under "screen"; the cast throws otherwise.
    /// </summary>
    public override void Constructor(Hashtable aObject) {
        base.Constructor(aObject);
        mScreen = (TitleWorldScreen)aObject["screen"];
        mScreen.onFight+=OnFightButton;
        mScreen.onManage+=OnManageButton;
        mScreen.onSettings+=OnSettingsButton;
        mScreen.onHelp+=OnHelpButton;
        mScreen.onBoost+=OnBoost;
        mScreen.onBack+=OnBack;
        mScreen.onShowMoreGames+=OnShowMoreGames;
    }

    /// <summary>
    /// Handled here rather than forwarded, so listeners of this state never see more-games presses.
    /// </summary>
    private void OnShowMoreGames(){
        Globals.TAPJOY_SHOWFEATUREDAPP();
    }

    private void OnBack(){
        if(onBack != null) {
            onBack();
        }
    }

    private void OnBoost(){
        if(onBoost != null) {
            onBoost();
        }
    }

    private void OnFightButton () {
        if(onFight != null) {
            onFight();
        }
    }
    private void OnManageButton () {
        if(onManage != null) {
            onManage();
        }
    }
    private void OnSettingsButton () {
        if(onSettings != null) {
            onSettings();
        }
    }
    private void OnHelpButton () {
        if(onHelp != null) {
            onHelp();
        }
    }
}
