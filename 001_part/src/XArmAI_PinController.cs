/*
 * Raises onCycle on random steps for an AI-held pin. Cycles come more often the higher the
 * puppet's stamina, health and mental values are.
 */
using UnityEngine;
using System.Collections;

public class XArmAI_PinController : XArmController 
{
	protected const string BLUE = "blue";
	protected const string RED = "red";
	protected XArmPinControls mInput;
	protected string mLastButton;
	public XArmPuppet mXarmPuppy;
	public XArmAI_PinController()
	{
	
	}// END XArmAI_PinController.constructor

	public delegate void VoidDelegate();

	public event VoidDelegate onCycle;

		public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mInput = (XArmPinControls)aObject["controls"];
		mXarmPuppy = (XArmPuppet)mPuppet;
		
	}// END  Constructor
	
	protected virtual void OnCycle ()
	{
		if (onCycle != null) { onCycle(); }
	}// OnCycle

	public override void Execute (int aStep)
	{
		
		
		// Example: all three at 100 gives 85 - 7.5 = 77.5, which rounds to 78, so rolls 79 to 99
		// (21%) cycle.
		int lCycleThreshold = Mathf.RoundToInt(85f - (mXarmPuppy.stamina / 40f) -
			(mXarmPuppy.health / 40f) - (mXarmPuppy.mental / 40f) );
		
		if (Random.Range(0,100) > lCycleThreshold)
		{
			OnCycle();
		}
	}// END Execute
}// END XArmAI_PinController
