/*
 * Credits world. OnStart builds the credits screen and a CreditsState around it and enters that
 * state. A back press from the screen, or Android's back button, goes to the settings world, and
 * ClearStage detaches the handler and fades the screen out.
 */
using UnityEngine;
using System.Collections;


public class XArmCreditsWorld : XArmGuiWorld {
	
	protected CreditsState mCreditsState;
	protected CreditsScreen mScreen;
	
	public XArmCreditsWorld() {
		
	}
	
	
	override protected void OnStart () {
		base.OnStart ();
		
		Globals.FLURRY_LOGFLURRYCALL("Screen - Credits");
		
		
		//init screen
		mScreen = ScriptableObject.CreateInstance<CreditsScreen>();
		
		mScreen.Constructor(new Hashtable(){
			{"toolkits", mToolkits},
		});	
			
		
		mCreditsState = ScriptableObject.CreateInstance<CreditsState>();
		mCreditsState.Constructor(new Hashtable(){
			{"screen", mScreen},
		});
		mCreditsState.onBack += OnBack;
		
		mStateController.ChangeState(mCreditsState);
	}
	
	protected override void ClearStage() {
		mCreditsState.onBack -=OnBack;
		mScreen.Hide();
	}
	
	private void OnBack() {
		TransitionToWorld("XArmSettingsWorld");
	}
	
	protected override void OnAndroidBackButton() {
		OnBack();
	}
}
