/*
 * An XArmFrameData subclass with no members; its constructor only chains to the base.
 */
using UnityEngine;

public class Frame_Pin : XArmFrameData 
{
	#region Constructors
	public Frame_Pin () : base()
	{
		
	}
    #endregion
}
