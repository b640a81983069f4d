/*
 * Base for UI screens. Constructor takes a shared toolkit list from the "toolkits" key and creates
 * a private ActionsController that Execute advances every step. It also creates a parent UIObject
 * at screen centre, and the position, x, y and z properties read and write that parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Easing;

public class XArmScreen : UpdateableObject
{
	protected UIObject mParent;
	protected float mWidth;
	protected float mHeight;
	protected ActionsController mActionsController;
	protected List<UIToolkit> mToolkits;

	public XArmScreen ()
	{

	}

	public override void Constructor( Hashtable aObject)
	{
		base.Constructor (aObject);

		mActionsController = ScriptableObject.CreateInstance <ActionsController>();
		mActionsController.Constructor(new Hashtable());

		// The cast throws if the value under "toolkits" is not a List<UIToolkit>, and a missing
		// key leaves mToolkits null for later lookups.
		mToolkits = (List<UIToolkit>)aObject["toolkits"];

		mParent = new UIObject();
		mParent.localPosition = new Vector3(Screen.width/2, Screen.height/2, 0);

	}

	/// <summary>
	/// The first toolkit in list order that contains the file wins, and the method returns null
	/// when none does.
	/// </summary>
	protected UIToolkit GetToolkitByFilename( string aName)
	{
		for(int i=0;i<mToolkits.Count;i++)
		{
			if(mToolkits[i].containsFilename(aName))
				return mToolkits[i];
		}

		return null;
	}

	protected UIToolkit GetFirstToolkit()
	{
		return mToolkits[1];
	}

	protected UIToolkit GetUIGameobjectToolkit()
	{
		return UI.firstToolkit;
	}

	public virtual float width
	{
		get { return mWidth; }
	}

	public virtual float height
	{
		get { return mHeight; }
	}

	public virtual Vector3 position
	{
		get { return mParent.position; }
		set { mParent.position = value; }
	}

	public virtual float x
	{
		get { return mParent.position.x; }
		// Vector3 is a struct, so setting one axis means building a new vector and assigning it
		// back; changing a component of the returned copy would be lost.
		set { mParent.position = new Vector3(value,mParent.position.y,mParent.position.z); }
	}

	public virtual float z
	{
		get { return mParent.position.z; }
		set { mParent.position = new Vector3(mParent.position.x,mParent.position.y,value); }
	}

	public virtual float y
	{
		get { return mParent.position.y; }
		set { mParent.position = new Vector3(mParent.position.x,value,mParent.position.z); }
	}



	public virtual void Hide()
	{

	}

	public virtual void Show()
	{

	}

	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		// Runs after the base step so that actions queued on this screen advance once per Execute.
		mActionsController.Execute(aStep);
	}


}
