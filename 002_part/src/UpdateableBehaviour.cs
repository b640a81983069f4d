using UnityEngine;

/// <summary>
/// A behaviour that a stack can run as an IUpdateable, as the puppets, the camera and the
/// gameplay sound manager are.
/// </summary>
public class UpdateableBehaviour : BaseBehaviour, IUpdateable
{
	public UpdateableBehaviour()
	{
	}
	
	public virtual void Enter()
	{
	}
	
	public virtual void Execute(int aStep)
	{
	}
	
	public virtual void Exit()
	{
	}
	
	public virtual void OnUpdate()
	{
	}
}
