using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Performs specified actions
/// </summary>
public class ActionsController : ScriptableController
{	
	public delegate void OnAction(BasicAction action);
	public event OnAction onActionAdded;
	public event OnAction onActionRemoved;
	
	protected List<BasicAction> mActions;
	protected List<BasicAction> mActionsToRemove;
	
	public ActionsController()
	{
	}
	
	#region ====================================================== SCRIPTABLE
	
	/// <summary>
	/// The lists exist only after Awake; AddAction or Execute before that throws on a null list.
	/// </summary>
	void Awake() { // store the action list on Awake
		mActions = new List<BasicAction>();
		mActionsToRemove = new List<BasicAction>();
	}
	
	/// <summary>
	/// Adds an action.
	/// Will Call Enter() which will add it to stack
	/// </summary>
	/// <returns>The action.</returns>
	/// <param name="aAction">A action.</param>
	public virtual BasicAction AddAction(BasicAction aAction)
	{
		return AddAction(aAction, false);	
	}
	
	/// <summary>
	/// Adds an action.
	/// </summary>
	/// <returns>The action.</returns>
	/// <param name="aAction">A action.</param>
	/// <param name="aRemoveCopies">If set to <c>true</c> a remove copies.</param>
	public virtual BasicAction AddAction(BasicAction aAction, bool aRemoveCopies)
	{
		// Walks backwards because RemoveAction shrinks the list; forward indexing would skip the
		// item after each removal.
		if(aRemoveCopies)
		{
			// remove copies of actions
			for(int i = mActions.Count-1; i >= 0; i--)
			{
				BasicAction bAction = mActions[i];
				if(bAction.RemoveActionCopies(aAction))
					RemoveAction(bAction);
			}
		}
		
		// The controller is set and the action listed before Enter, so Enter can already reach the
		// controller or remove itself.
		aAction.controller = this;
		// No duplicate check here: adding the same action twice executes it twice per step.
		mActions.Add(aAction);
		
		if(onActionAdded != null)
			onActionAdded(aAction);
		
		aAction.Enter();
		
		return aAction;
	}
	
	/// <summary>
	/// Removes the specified action
	/// </summary>
	/// <param name="aAction">A action.</param>
	public virtual void RemoveAction(BasicAction aAction)
	{		
		// Exit runs while the action is still listed; onActionRemoved fires only after it is gone.
		aAction.Exit();
		mActions.Remove(aAction);
		
		if(onActionRemoved != null)
			onActionRemoved(aAction);
	}
	
	/// <summary>
	/// Removes all actions.
	/// Note that actions still have to perform their clean-ups
	/// </summary>
	public virtual void RemoveAllActions()
	{
		for(int i = mActions.Count-1; i >= 0; i--)
		{
			BasicAction action = mActions[i];
			RemoveAction(action);
		}
		
		mActions = new List<BasicAction>();
	}
	
	/// <summary>
	/// Execute this actions controller.
	/// This overrides the BasicScriptable execute function
	/// this makes the actionscontroller execute all the current actions with the current step that comes from the FixedUpdate
	/// </summary>
	/// <param name="aStep">A step.</param>
	public override void Execute(int aStep)
	{
		int length = mActions.Count - 1;
		
	 	if(length == -1 || mPaused) // if no actions return
			return;
		
		// Backwards so an action removing itself during Execute does not shift the ones still to
		// run.
		for(int i = length; i >= 0; i--) // walk backwards, elegant solution
		{
			mActions[i].Execute(aStep); // execute all actions
		} // for(...)
	}
	
	public override void DestroyObject()
	{
		mActions = new List<BasicAction>();
		mActionsToRemove = new List<BasicAction>();
	}
	#endregion ======================================================
}
