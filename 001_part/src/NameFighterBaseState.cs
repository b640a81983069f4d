/*
 * Shared base for the fighter-naming states: Constructor casts the popup, the naming screen and
 * the actions controller out of the hashtable under "popup", "screen" and "actionsController".
 */
using UnityEngine;
using System.Collections;

public class NameFighterBaseState : BasicState {
	
	protected XArmPopupWithText mPopup;
	
	protected NameFighterScreen mScreen;
	
	protected ActionsController mActionsController;
	
	public NameFighterBaseState() {
		
	}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mPopup = (XArmPopupWithText) aObject["popup"];
		mScreen = (NameFighterScreen) aObject["screen"];
		mActionsController = (ActionsController) aObject["actionsController"];
	}
}
