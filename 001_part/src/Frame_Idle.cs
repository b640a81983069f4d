/*
 * Adds nothing to XArmFrameData; the constructor just defers to the base constructor.
 */
using UnityEngine;

public class Frame_Idle : XArmFrameData {
    #region Constructors
    public Frame_Idle () : base()
	{

	}
    #endregion
}
