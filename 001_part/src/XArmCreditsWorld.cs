using UnityEngine;
using System.Collections;


public class XArmCreditsWorld : XArmGuiWorld {
	
	protected CreditsState mHelpWorldState;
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
			
		
		mHelpWorldState = ScriptableObject.CreateInstance<CreditsState>();
		mHelpWorldState.Constructor(new Hashtable(){
			{"screen", mScreen},
		});
		mHelpWorldState.onBack += OnBack;
		
		mStateController.ChangeState(mHelpWorldState);
	}
	
	/// <summary>
	/// Detach before hiding so that a late back press cannot start a second transition.
	/// </summary>
	protected override void ClearStage() {
		mHelpWorldState.onBack -=OnBack;
		mScreen.Hide();
	}
	
	private void OnBack() {
		TransitionToWorld("XArmSettingsWorld");
	}
	
	protected override void OnAndroidBackButton() {
		OnBack();
	}
}
