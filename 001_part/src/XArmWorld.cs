/*
 * Empty subclass of StandardWorld on which XArmGuiWorld builds.
 */
using UnityEngine;

public class XArmWorld : StandardWorld 
{

	public XArmWorld ()
	{

	}


}
