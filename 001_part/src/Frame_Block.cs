/*
 * Adds no members to FrameData; its constructor only runs the base constructor.
 */
using UnityEngine;

public class Frame_Block : FrameData {

    #region Constructors

    public Frame_Block () : base()
	{

	}

    #endregion
}
