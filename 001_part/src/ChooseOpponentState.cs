/*
 * Drives opponent selection. While active, it routes the screen's next and back buttons to the
 * centered fighter list, redraws the right-hand panel when the list's selection changes, and
 * raises onFighterChosen when the screen reports a choice. Handlers are attached in Enter and
 * removed in Exit, and Execute forwards each step to the list.
 */
using UnityEngine;
using System.Collections;

public class ChooseOpponentState : ChooseOpponentBaseState {
	
	public delegate void OnFighterChosen();
	
	public event OnFighterChosen onFighterChosen;
	
	public ChooseOpponentState () : base(){
		
	}
	
	public override  void Enter () {
		base.Enter ();

		mScreen.selector.onNext += OnNextFighterPressed;
		mScreen.selector.onBack += OnPreviousFighterPressed;
		mBaseFightersList.onChange += OnNewFighter;
		mScreen.onChoose += OnChooseFighter;
		
		mScreen.leftName= Globals.XARM_PLAYERSFIGHTER.fighterFullName;
		mScreen.SetLeftInformationByFighterInfo(Globals.XARM_PLAYERSFIGHTER);
		
		// Runs after the onChange subscription, so a change raised by this selection reaches
		// OnNewFighter.
		mBaseFightersList.SelectItem(0);
		// On first showing, the info popup covers the screen and the selectors stay hidden until
		// its close event calls OnInfoClosed.
		if(!XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_SELECTOPPONENT)) {
			mInformationPopup.ShowPopupMessage();
			mInformationPopup.onClose+=OnInfoClosed;
			mScreen.HideSelectors();
		}
	}
	
	private void OnInfoClosed() {
		mScreen.ShowSelectors();
	}
	
	private void OnChooseFighter() {
		if(onFighterChosen!=null) {
			onFighterChosen();
		}
	}
	
	private void OnNextFighterPressed() {
		mBaseFightersList.NextItem();
	}
	
	private void OnPreviousFighterPressed() {
		mBaseFightersList.PreviousItem();
	}
	
	private void OnNewFighter(XMLNode aNode) {
		string firstName = aNode.GetUnescapedValue("@fighter_firstname");
		string lastName = aNode.GetUnescapedValue("@fighter_lastname");
		
		// Each name is cut to at most 8 characters, so a 10-character first name keeps its first
		// 8.
		string shortFirstName = firstName;
		if(shortFirstName.Length > 8) {
			shortFirstName = shortFirstName.Substring(0, 8);
		}
		string shortLastName = lastName;
		if(shortLastName.Length > 8) {
			shortLastName = shortLastName.Substring(0, 8);
		}
		mScreen.rightName = shortFirstName + " " + shortLastName;
		
		XArmPlayersFighter fighter = ScriptableObject.CreateInstance<XArmPlayersFighter>();
		fighter.Constructor(new Hashtable(){
			{"playerNode", aNode},
		});
		
		// Reward example: an opponent at level 5 against a player at level 3, with totals 300,
		// gives 2 + ceil(18.75)=19 + 2*3 = 27. A lower-level opponent adds nothing for level.
		int levelDifference = fighter.level - Globals.XARM_PLAYERSFIGHTER.level;
		if(levelDifference < 0) {
			levelDifference = 0;
		}
		mScreen.reward = 2 + Mathf.CeilToInt(fighter.totals/16f) + levelDifference*3;
		mScreen.SetRightInformationByFighterInfo(fighter);
	}

	public override void Exit () {
		mScreen.selector.onNext -= OnNextFighterPressed;
		mScreen.selector.onBack -= OnPreviousFighterPressed;
		mBaseFightersList.onChange -= OnNewFighter;
		mScreen.onChoose -= OnChooseFighter;
		base.Exit ();
	}
	
	public override  void Execute (int aStep) {
		mBaseFightersList.Execute(aStep);
		base.Execute (aStep);
	}
}
