/*
 * Turns presses of the red and blue pin buttons into cycles. Either button adds to mCounter and
 * raises onCycle. Execute does nothing, so pin progress comes only from presses.
 */
using UnityEngine;
using System.Collections;

public class XArmPlayer_PinController : XArmController 
{
	protected const string BLUE = "blue";
	protected const string RED = "red";
	protected XArmPinControls mInput;
	protected string mLastButton;
	/// <summary>
	/// Total number of button presses since Constructor ran.
	/// </summary>
	protected int mCounter;
	public XArmPlayer_PinController ()
	{
	
	}// END XArmPlayer_PinController.constructor
	
	public delegate void VoidDelegate();
	
	public event VoidDelegate onCycle;
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		mInput = (XArmPinControls)aObject["controls"];
		
		mInput.onRedButton += OnRedButton;
		mInput.onBlueButton += OnBlueButton;
		
		mCounter = 0;
	}// END  Constructor
	
	public void OnRedButton ()
	{
		OnCycle();
	}// END OnRedButton
	
	public void OnBlueButton ()
	{
		OnCycle();
	}// END OnBlueButton
	
	private void OnCycle ()
	{
		mCounter++;
		if (onCycle != null) { onCycle(); }
	}// END OnCycle
	
	public override void Execute (int aStep)
	{
		
	}// END Execute
	
}// END XArmPlayer_PinController
