/*
 * Shows the current list item as a 3D object: each change instantiates the prefab at the entry or
 * exit point and moves it to the centre. The previous object moves out and is destroyed when it
 * arrives. Moves are actions in a private ActionsController, which advances only when Execute is
 * called.
 */
using UnityEngine;
using System.Collections;

public class XArmCenterObjectList : XArmIteratingList, IUpdateable
{
	protected Transform mCenter;
	protected Transform mEntryPoint;
	protected Transform mExitPoint;
	protected GameObject mCurrentGameObject;
	protected GameObject mPrefab;
	protected ActionsController mActionsController;
	
	public GameObject currentGameObject{ get {return mCurrentGameObject;}}
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		mCenter = (Transform)aObject["center"];
		mEntryPoint = (Transform)aObject["entry"];
		mExitPoint = (Transform)aObject["exit"];
		mPrefab = (GameObject)aObject["prefab"];
		mActionsController = ActionsController.CreateInstance<ActionsController>();
	}
	
	/// <summary>
	/// The base call moves the index first so the new object reads the new item. The outgoing call
	/// must come before AnimateNewItemIn, which replaces mCurrentGameObject. PreviousItem reverses
	/// the route: out via the entry point, in from the exit.
	/// </summary>
	public override void NextItem ()
	{
		base.NextItem ();
		AnimateCurrentObjectOut(mExitPoint);
		AnimateNewItemIn(mEntryPoint);
	}
	
	public override void PreviousItem ()
	{
		base.PreviousItem ();
		AnimateCurrentObjectOut(mEntryPoint);
		AnimateNewItemIn(mExitPoint);
	}
	
	/// <summary>
	/// Sends the current object out without changing the index or clearing mCurrentGameObject.
	/// </summary>
	public void SelectNone()
	{
		AnimateCurrentObjectOut(mExitPoint);
	}
	
	public override void SelectItem (int aItem)
	{
		base.SelectItem (aItem);
		AnimateCurrentObjectOut(mExitPoint);
		AnimateNewItemIn(mEntryPoint);
	}
	
	protected virtual void AnimateNewItemIn(Transform aStart)
	{
		mCurrentGameObject = (GameObject)Instantiate(mPrefab, aStart.position, mPrefab.transform.rotation);
		BackNextSettable settable = mCurrentGameObject.GetComponent<BackNextSettable>();
		if(settable != null)
		{
			settable.SetupFromXmlNode(currentItemInfo);
		}
		AnimateObject(mCurrentGameObject, aStart, mCenter);
	}
	
	protected void AnimateCurrentObjectOut(Transform aEnd)
	{
		if(mCurrentGameObject == null)
		{
			return;
		}
		// Starts from the object's own transform, so an object still moving in leaves from where
		// it is.
		Move3dObjectToTransformAction action = AnimateObject(mCurrentGameObject,mCurrentGameObject.transform, aEnd);
		action.onExit += OnObjectAnimatedOut;
	}
	
	protected Move3dObjectToTransformAction AnimateObject(GameObject item, Transform aStart, Transform aEnd)
	{
		Move3dObjectToTransformAction rAction = ActionsController.CreateInstance<Move3dObjectToTransformAction>();
		rAction.Constructor( new Hashtable()
        {
			{"transform",item.transform},
            {"start",aStart},
            {"end",aEnd},
			{"speed",.05f}
        });
		mActionsController.AddAction(rAction);
		return rAction;
	}
	
	/// <summary>
	/// Unhooks itself from the finished action and destroys the object that action moved.
	/// </summary>
	protected void OnObjectAnimatedOut(IUpdateable aUpdateable)
	{
		Move3dObjectToTransformAction action = (Move3dObjectToTransformAction)aUpdateable;
		action.onExit -= OnObjectAnimatedOut;
		GameObject.Destroy(action.theTransform.gameObject);
	}
	
	public override void DestroyObject()
	{
		if(mCurrentGameObject)
		{
			GameObject.Destroy(mCurrentGameObject);
		}
		mCenter = null;
		mEntryPoint = null;
		mExitPoint = null;
		mPrefab = null;
		mActionsController = null;
		mCurrentGameObject = null;
		base.DestroyObject ();
	}
	
	#region -- Updateable Interface ---
	/// <summary>
	/// Skips stepping once DestroyObject has nulled the controller.
	/// </summary>
	public virtual void Execute(int aStep)
	{
		if(mActionsController)
		{
			mActionsController.Execute(aStep);
		}
	}
	
	public virtual void OnUpdate()
	{
		
	}
	
	public virtual void Enter()
	{
	}
	
	public virtual void Exit()
	{
	}
	#endregion
}
