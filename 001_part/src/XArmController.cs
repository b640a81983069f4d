using UnityEngine;

/// <summary>
/// Common base for every XArm controller, human or computer.
/// </summary>
public class XArmController : PuppetController 
{
	
	public XArmController ()
	{
		
		
	}// END XArmController.constructor
}// ENd XArmController
