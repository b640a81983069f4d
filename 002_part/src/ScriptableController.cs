using UnityEngine;

/// <summary>
/// Scriptable controller, the base of the state, actions and sound controllers; a paused
/// controller executes nothing.
/// </summary>
public class ScriptableController : UpdateableObject
{
	protected bool mPaused;
	
	public ScriptableController()
	{
	}
}
