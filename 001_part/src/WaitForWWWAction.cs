/*
 * Polls a WWW request on each Execute and removes itself once the request reports done. www gives
 * callers the finished request.
 */
using UnityEngine;
using System.Collections; 

public class WaitForWWWAction : BasicAction {
	
	protected WWW mWWW;
	
	public WaitForWWWAction()	{
	}
	
	public WWW www {get{ return mWWW;}}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mWWW = (WWW)aObject["WWW"];

	}
	
	public override void Execute(int aStep){
		if(mWWW.isDone){
			RemoveActionFromController();
		}
	}
}
