using UnityEngine;

/// <summary>
/// State controller, holds states as scriptables, basicstates inherit BasicScriptable and thus normally can be added to a stack, 
/// the statecontroller takes advantage of this and executes the 'controller' state it holds with the steps that come from a stack.
/// </summary>
public class StateController : ScriptableController
{
	public delegate void StateChanged(BasicState aNewState);
	public event StateChanged onStateChange;
	
	public BasicState state;
	public GameObject go;
	
	public StateController()
	{
	}
	
	public override void Execute(int aStep)
	{
		if(state && !mPaused)
			state.Execute(aStep); // handover the execution to the state
	}
	
	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <param name="aState">A state.</param>
	public virtual void ChangeState(BasicState aState)
	{
		// Order matters: the old state exits first, then handlers get the incoming state while
		// state still holds the old one.
		if(state)
			state.Exit(); // remove current state
		
		// A null aState just exits and clears the current state.
		if(aState)
			aState.SetController(this); // give the state access to this controller
		
		if(onStateChange != null)
			onStateChange(aState); // dispatch change
		
		state = aState; // put new state in
		
		if(state)
			state.Enter(); // help out state
	}
	
	/// <summary>
	/// The state stays assigned after its Exit here.
	/// </summary>
	public override void Exit()
	{
		base.Exit ();
		
		
		// if our state is still active on exit, exit it too
		if(state)
			state.Exit();
	}
}
