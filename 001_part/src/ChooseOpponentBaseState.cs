/*
 * Shared base for the choose-opponent states, holding the popups, actions controller, fighter list
 * and screen handed in through the construction Hashtable.
 */
using UnityEngine;
using System.Collections;

public class ChooseOpponentBaseState : BasicState {
	
	protected XArmPopupWithText mPopup;
	protected ActionsController mActionsController;
	protected XArmCenterObjectList mBaseFightersList;
	protected ChooseOpponentScreen mScreen;
	protected XArmPopupWithTextAndCloseButton mInformationPopup;
	
	public ChooseOpponentBaseState() {
		
	
	}
	
	/// <summary>
	/// Absent keys leave fields null. LoadOpponentsState is built with only "actionsController" and
	/// "popup", so its list, screen and info popup stay null.
	/// </summary>
	public override void Constructor(Hashtable aObject) {
		base.Constructor(aObject);
		
		mPopup= (XArmPopupWithText)aObject["popup"];
		mActionsController= (ActionsController)aObject["actionsController"];
		mBaseFightersList= (XArmCenterObjectList)aObject["baseFighters"];
		mScreen= (ChooseOpponentScreen)aObject["screen"];
		mInformationPopup=(XArmPopupWithTextAndCloseButton)aObject["infoPopup"];
	}

}
