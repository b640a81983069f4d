/*
 * Updateable state that keeps the StateController it is given before being entered.
 */
using UnityEngine;

/// <summary>
/// Basic state.
/// </summary>
public class BasicState : UpdateableObject
{	
	protected StateController mController;
	
	public BasicState()
	{
	}
	
	public virtual void SetController(StateController aController)
	{
		mController = aController;
	}
}
