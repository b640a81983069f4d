using UnityEngine;

/// <summary>
/// Updateable object. A 'scriptable' that has to call it's execute to update changes.
/// mainly used for states and actions
/// </summary>
public class UpdateableObject : BaseScriptable,IUpdateable 
{
	public delegate void UpdateableEvent(IUpdateable uo);
	/// <summary>
	/// Raised from Enter and Exit with this object as argument; overrides of Enter or Exit must
	/// call base to keep them firing.
	/// </summary>
	public event UpdateableEvent onEnter;
	public event UpdateableEvent onExit;
	
	public UpdateableObject()
	{
	}
	
	/// <summary>
	/// Enter this update
	/// </summary>
	public virtual void Enter()
	{
		// Dispatch on enter event when we enter the update - could be tweens finishing etc..
		if(this.onEnter != null)
			this.onEnter(this);
	}
	
	/// <summary>
	/// Executes the update command.
	/// This will get executed by the stack with the current step
	/// </summary>
	public virtual void Execute(int aStep)
	{
		
	}
	
	/// <summary>
	/// Exit this update
	/// </summary>
	public virtual void Exit()
	{
		// Dispatch that we exit this update - could be tweens finishing etc...
		if(this.onExit != null)
			this.onExit(this);
	}
	
	public override void DestroyObject ()
	{
		base.DestroyObject ();
	}
	
	/// <summary>
	/// Raises the update event.
	/// Will get called by the update loop of the stack
	/// </summary>
	public virtual void OnUpdate()
	{
		
	}
}
