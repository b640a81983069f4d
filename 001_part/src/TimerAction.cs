using UnityEngine;
using System.Collections; 

/// <summary>
/// Counts Execute calls, ignoring the step argument, and removes itself from its controller once
/// the count reaches the requested total.
/// </summary>
public class TimerAction : BasicAction {
	
	protected int mCurrentTime;
	protected int mTotalTime;
	
	public TimerAction()	{
	}

	/// <summary>
	/// Builds, configures and registers a timer in one call. A time of 0 or 1 ends it on the first
	/// Execute.
	/// </summary>
	public static TimerAction GETTIMER(int aTime,ActionsController aActionsController){
		TimerAction ta = ScriptableObject.CreateInstance<TimerAction>();
		ta.Constructor(new Hashtable(){
			{"time",aTime},
			});
		aActionsController.AddAction(ta);
		return ta;
	}
	
	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mCurrentTime = 0;
		mTotalTime = (int)aObject["time"];

	}
	
	public override void Execute(int aStep){
		mCurrentTime ++;
		if(mCurrentTime>=mTotalTime){
			RemoveActionFromController();
		}
	}
}
