using UnityEngine;

/// <summary>
/// Basic action is a scriptable that gets added to an action controller, which in turn gets Executed
/// 
/// </summary>
public class BasicAction : UpdateableObject
{
	public ActionsController controller;
	
	public BasicAction()
	{
	}
	
	/// <summary>
	/// Only valid after AddAction has set controller; before that controller is null and this
	/// throws.
	/// </summary>
	protected virtual void RemoveActionFromController()
	{
		controller.RemoveAction(this);
	}
	
	/// <summary>
	/// Determines whether this instance is a copy of another action specified
	/// true: action should be removed
	/// </summary>
	public virtual bool RemoveActionCopies(BasicAction ba)
	{
		return false;
	}
}
