/*
 * State that forwards the credits screen's back event as its own onBack. It subscribes once in
 * Constructor, so the "screen" key must be present.
 */
using UnityEngine;
using System.Collections;

public class CreditsState : BasicState {

	public delegate void VoidDelegate();
	
	public event VoidDelegate onBack;
	
	protected CreditsScreen mScreen;
	
	public CreditsState () : base() {
		
	}
	
	public override  void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		mScreen= (CreditsScreen) aObject["screen"];
		
		mScreen.onBack+=OnBackButton;
	}



	private void OnBackButton() {
		if(onBack !=null) {
			onBack();
		}
	}

}
