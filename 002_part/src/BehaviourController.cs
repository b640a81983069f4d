using UnityEngine;

/// <summary>
/// Behaviour controller, the base of StackController; a paused controller executes nothing.
/// </summary>
public class BehaviourController : BaseBehaviour
{
	protected bool mPaused;
	
	public BehaviourController()
	{
	}
	
	public virtual void Execute(int aStep)
	{
	}
}
