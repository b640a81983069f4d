using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stack controller.
/// States and Actions get added to a stack controller. The BehaviourController 'Update()' will call execute, so any objects the StackController holds
/// it will call every update, this behaviourcontroller works fine as a mainstack for the states, since there will be one update per frame, but it's own
/// FixedUpdateStack is fixed in time, so this stack can also be used for actions and objects that need to execute on a higher timefixed level
/// </summary>
public class StackController : BehaviourController
{
	public delegate void OnStackEdit(IUpdateable aStackItem);
	
	/// <summary>
	/// Static, so handlers receive items from every StackController instance.
	/// </summary>
	public static event OnStackEdit onAddedToStack;
	public static event OnStackEdit onRemovedFromStack;
	
	protected List<IUpdateable> mUpdateables;
	protected List<IUpdateable> mFixedUpdateables;
	
	protected int mSteps;
	
	public StackController()
	{
	}
	
	#region ====================================================== MONOBEHAVIOUR
	
	/// <summary>
	/// Both lists are created here; adding anything before this runs throws on a null list.
	/// </summary>
	protected override void OnAwake()
	{
		mFixedUpdateables = new List<IUpdateable>();
		mUpdateables = new List<IUpdateable>();
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate()
	{
		// Paused ticks neither execute nor advance mSteps, so steps count unpaused fixed updates
		// only: 0, 1, 2...
		if(mPaused)
			return;
		
		Execute(mSteps);
		mSteps++;
	}
	
	/// <summary>
	/// Update this instance.
	/// execute the OnUpdate function on every IUpdatable in the main 'loop'
	/// </summary>
	void Update()
	{
		// This per-frame loop ignores mPaused; only the fixed loop pauses.
		for(int i = 0; i < mUpdateables.Count; i++)
		{
			IUpdateable updateable = mUpdateables[i];
			
			updateable.OnUpdate();
		}
	}
	
	#endregion ======================================================
	
	#region ====================================================== SCRIPTABLE
	
	public override void Execute(int aStep)
	{
		for(int i = 0; i < mFixedUpdateables.Count; i++) // object get's it's execute called every FIXED update
		{
			IUpdateable updateable = mFixedUpdateables[i]; // get the object at the specified step
			updateable.Execute(aStep); // call the execute function
		}
	}
	
	/// <summary>
	/// Adds to stack.
	/// This will get added to the fixed update 'stack', execute gets called and specified timestep
	/// </summary>
	/// <returns>The to stack.</returns>
	public virtual void AddToStack(IUpdateable aUpdateable)
	{
		// Adding twice keeps a single entry, but onAddedToStack still fires each time.
		if(!mFixedUpdateables.Contains(aUpdateable)) // if it's contains don't add it
			mFixedUpdateables.Add(aUpdateable);
		
		if(onAddedToStack != null)
		{
			onAddedToStack(aUpdateable);
		}
	}
	
	/// <summary>
	/// Removes from stack.
	/// This will get removed from the fixedupdate stack
	/// </summary>
	/// <returns>The from stack.</returns>
	public virtual void RemoveFromStack(IUpdateable aUpdateable)
	{
		// onRemovedFromStack fires even when the item was not on the stack.
		mFixedUpdateables.Remove(aUpdateable);
		
		if(onRemovedFromStack != null)
		{
			onRemovedFromStack(aUpdateable);
		}
	}
	
	/// <summary>
	/// Adds to loop
	/// This will get added to the behaviourstack controller 'normal' update loop, this gets called every update
	/// </summary>
	/// <returns>The to loop.</returns>
	public virtual void AddToLoop(IUpdateable aUpdateable)
	{
		if(!mUpdateables.Contains(aUpdateable))
			mUpdateables.Add(aUpdateable);
	}
	
	/// <summary>
	/// Removes from loop.
	/// </summary>
	/// <returns>The from loop.</returns>
	public virtual void RemoveFromLoop(IUpdateable aUpdateable)
	{
		mUpdateables.Remove(aUpdateable);
	}
	
	/// <summary>
	/// Destroies the object.
	/// This will get gc'ed
	/// </summary>
	public override void DestroyObject()
	{
		// Only the fixed list is reset; items added with AddToLoop keep receiving OnUpdate.
		mFixedUpdateables = new List<IUpdateable>();
	}
	#endregion ======================================================
}
