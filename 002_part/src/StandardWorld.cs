/*
 * Creates action, state and sound controllers as ScriptableObject instances when started, adds
 * them to the inherited stack, and forwards Unity's pause and focus callbacks to virtual hooks for
 * subclasses.
 */
using UnityEngine;

public class StandardWorld : StackController
{
	protected ActionsController	mActionsController;
	protected StateController	mStateController;
	protected SoundController	mSoundController;
	
	/*==============
		Public
	===============*/
	
	public ActionsController actionsController { get {return mActionsController;}}
	public StateController stateController { get {return mStateController;}}
	public SoundController soundController { get {return mSoundController;}}

	/*==============
		Private
	===============*/

	protected override void OnStart()
	{
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
		mStateController = ScriptableObject.CreateInstance<StateController>();
		mSoundController = ScriptableObject.CreateInstance<SoundController>();
		
		// All three controllers exist before any is added, and they are added in the order
		// actions, state, sound.
		AddToStack(mActionsController);
		AddToStack(mStateController);
		AddToStack(mSoundController);
	}
	
	void OnApplicationPause()
	{
		OnPausedExternally();
	}

	void OnApplicationFocus(bool aBool)
	{
		OnApplicationFocusExternally(aBool);
	}
	
	/// <summary>
	/// Both hooks do nothing unless a subclass overrides them; the focus flag is passed through
	/// unchanged.
	/// </summary>
	protected virtual void OnApplicationFocusExternally(bool aBool) {}
	protected virtual void OnPausedExternally() {}
}
