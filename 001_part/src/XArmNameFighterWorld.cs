/*
 * Runs the fighter-naming scene. OnStart builds the popup, the naming screen with an HD or SD GUI
 * skin, and the naming and saving states, which share them and the world's actions controller. It
 * then enters the naming state. A valid name switches to the saving state. Once the name is saved,
 * a 30-count timer lets the success message show before the move to the title world.
 */
using UnityEngine;
using System.Collections;

public class XArmNameFighterWorld : XArmGuiWorld {
	
	protected XArmPopupWithText mPopup;
	
	protected NameFighterState mNameFighterState;
	
	protected SaveFighterNameState mSaveNameState;
	
	protected NameFighterScreen mScreen;
	
	/// <summary>
	/// Public so each skin can be set on the component; UI.instance.isHD picks which one the screen
	/// receives.
	/// </summary>
	public GUISkin sdGuiSkin;
    public GUISkin hdGuiSkin;
	
	public XArmNameFighterWorld() {}
	
	protected override void OnStart(){
		base.OnStart();
        Globals.FLURRY_LOGFLURRYCALL("Screen - Name Fighter");

        mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
		mPopup.Constructor(new Hashtable{
			{"popupToolkit", messageToolkit}
		});
		
        GUISkin mrGUISkin;

        if (UI.instance.isHD)
        {
            mrGUISkin = hdGuiSkin;
        }
        else
        {
            mrGUISkin = sdGuiSkin;
        }

		mScreen = ScriptableObject.CreateInstance<NameFighterScreen>();
		mScreen.Constructor(new Hashtable{
			{"toolkits", mToolkits},
			{"gui",mrGUISkin}
		});
		
		mNameFighterState = ScriptableObject.CreateInstance<NameFighterState>();
		mNameFighterState.Constructor(new Hashtable{
			{"actionsController", mActionsController},
			{"popup", mPopup},
			{"screen", mScreen}
		});
		
		mSaveNameState = ScriptableObject.CreateInstance<SaveFighterNameState>();
		mSaveNameState.Constructor(new Hashtable{
			{"actionsController", mActionsController},
			{"popup", mPopup},
			{"screen", mScreen}
		});
		
		mNameFighterState.onFighterNameChosen += OnNameChosen;
		mStateController.ChangeState(mNameFighterState);
	}
	
	private void OnNameChosen() {
		// The naming handler is removed before switching, so onFighterNameChosen cannot start the
		// save a second time.
		mNameFighterState.onFighterNameChosen -= OnNameChosen;
		mSaveNameState.onFighterNameSaved += OnNameSaved;
		mStateController.ChangeState(mSaveNameState);
	}
	
	private void OnNameSaved() {
        Debug.Log("NAME SAVED");
		TimerAction mrTimer = TimerAction.GETTIMER(30, mActionsController);
		mrTimer.onExit += OnNameSavedShown;
	}
	
	private void OnNameSavedShown(IUpdateable u){
		TransitionToWorld("XArmTitleWorld");
	}
	
	/// <summary>
	/// Unity calls OnGUI on this component; forwarding it to the screen is what draws and reads the
	/// name fields on each GUI event.
	/// </summary>
	private void OnGUI() {
		mScreen.OnGuiLoop();
	}
	
	protected override void ClearStage(){
		mPopup.HidePopupMessage();
		mScreen.Hide();
	}
}
