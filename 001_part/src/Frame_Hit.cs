/*
 * Subclass of FrameData with no members of its own beyond a base-calling constructor.
 */
using UnityEngine;

public class Frame_Hit : FrameData
{
	#region Constructors
	public Frame_Hit () : base()
	{

	}
    #endregion
}
