/*
 * Holds the shared references that every gameplay state reads: both puppets, the HUD, wrist
 * target, round, camera, toolkits and controllers. Constructor fills them from a Hashtable, and
 * GetToolkitByFilename depends on mToolkits being set, so Constructor must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayStateBaseState : BasicState {
	protected XArmPuppet mLeftPuppet;
	protected XArmPuppet mRightPuppet;
	
	protected XArmGameHud mHud;
	
	protected XArmWristTarget mWristTarget;
	
	protected XArmRound mRound;
	
	protected XArmCamera mGameCamera;
	
	protected UIToolkit mToolkit;
	
	protected UISprite mGrit;
	
	protected ActionsController mActionsController;
	protected StackController mStackController;
	
	protected List<UIToolkit> mToolkits;

    /// <summary>
    /// Each key is read with the Hashtable indexer, which gives null for an absent key, so a caller
    /// that omits a key leaves that field null instead of failing. A present value of the wrong
    /// type throws InvalidCastException.
    /// </summary>
    public override void Constructor(Hashtable aObject)
    {
        mHud = (XArmGameHud)aObject["hud"];
        mLeftPuppet = (XArmPuppet)aObject["leftPuppet"];
        mRightPuppet = (XArmPuppet)aObject["rightPuppet"];
        mWristTarget = (XArmWristTarget)aObject["wristTarget"];
        mGameCamera = (XArmCamera)aObject["camera"];
        mToolkit = (UIToolkit)aObject["toolkit"];
        mGrit = (UISprite)aObject["grit"];
        mRound = (XArmRound)aObject["currentRound"];
        mActionsController = (ActionsController)aObject["actionsController"];
		mStackController = (StackController)aObject["stackController"];
		mToolkits = (List<UIToolkit>)aObject["toolkits"];
    }

    /// <summary>
    /// Returns the first toolkit, in list order, whose containsFilename accepts aName, or null when
    /// none does.
    /// </summary>
    protected UIToolkit GetToolkitByFilename(string aName)
    {
        for (int i = 0; i < mToolkits.Count;)
        {
            if (mToolkits[i].containsFilename(aName))
            {
				return mToolkits[i];
			}
		
            i++;
        }
        return null;
	}
}
