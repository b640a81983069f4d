using UnityEngine;
using System.Collections;

/// <summary>
/// Base for every fighter state; adds an optional mode string read from the constructor table.
/// </summary>
public class XArmPuppetState : PuppetState 
{
	#region Constants
	/*** CONSTANTS ***/
	public const int STATE_IDLE = 0;
	/// <summary>
	/// State ids are not in declaration order: PINATTEMPT is 9, after STUNNED at 8.
	/// </summary>
	public const int STATE_DOWN = 1;
	public const int STATE_ATTACKING = 2;
	public const int STATE_BLOCKING = 3;
	public const int STATE_PINATTEMPT = 9;
	public const int STATE_PINNING = 4;
	public const int STATE_BEINGPINNED = 5;
	public const int STATE_HEADLOCK = 6;
	public const int STATE_INHEADLOCK = 7;
	public const int STATE_STUNNED = 8;
	public const int STATE_DODGING = 10;
	public const int STATE_TRAP = 11;
	/// <summary>
	/// A taunt has no state of its own in the table; the AI ignores a rival taunting.
	/// </summary>
	public const int STATE_TAUNT = 12;
	#endregion
	
	#region Member Variables
	/// <summary>
	/// Kept when the constructor table has no "mode" entry.
	/// </summary>
	public string mMode = "ModeIK";
	#endregion
	
	// Returns mode
	public string mode
	{
		get
		{
			return mMode;	
		}	
	}
	
	// Return puppet in the right class
	protected XArmPuppet xArmPuppet
	{
		get
		{
			return (XArmPuppet)mPuppet;	
		}
	}
	
	// Over ride constructor to add in mode	
	public override void Constructor(Hashtable aObject) 
	{
		// Only overrides the default when the key is present with a non-null value.
		if(aObject["mode"] != null)
		{
			mMode = (string)aObject["mode"];	
		}		
		
		// Base constructor runs after mode is set, so base setup can already read it.
		base.Constructor(aObject);
	}
}
