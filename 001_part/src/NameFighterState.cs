/*
 * Checks the fighter name when Next is pressed. An empty first or last name disables the screen's
 * inputs and shows a popup until a 60-count timer restores them. A complete name raises
 * onFighterNameChosen for the owning world.
 */
using UnityEngine;
using System.Collections;

public class NameFighterState : NameFighterBaseState {
	
	public delegate void VoidDelegate();
	
	public event VoidDelegate onFighterNameChosen;
	
	public NameFighterState() {}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
	}
	
	public override void Enter(){
		base.Enter();
		
		mScreen.onContinue += OnContinuePressed;
	}
	
	public override void Exit(){
		base.Exit();
		
		mScreen.onContinue -= OnContinuePressed;
	}
	
	private void OnContinuePressed(){
		
		string message = string.Empty;
		
		// The first name is checked first, so with both empty only the first-name message shows; a
		// name made only of spaces is not empty and passes.
		if(mScreen.firstName == string.Empty){
			message = "Please enter a first name";
		}else if(mScreen.lastName == string.Empty){
			message = "Please enter a last name";
		}
		
		if(message != string.Empty){
			
			mScreen.HideSelectors();
			
			mPopup.ChangePopupMessage(message);
			mPopup.ShowPopupMessage();	
			
			TimerAction mrTimer = TimerAction.GETTIMER(60, mActionsController);
			
			mrTimer.onExit += delegate (IUpdateable uo) {
				mScreen.ShowSelectors();
				
				mPopup.HidePopupMessage();
			};
		}else if(onFighterNameChosen != null){
			onFighterNameChosen();
		}
	}
}
