/*
 * Base for the popup classes: it holds the shared root UIObject, size and visibility fields, and
 * an actions controller created in Constructor. position reads and writes mParent directly. x, y
 * and z each replace one coordinate and then call updatePositions on mToolkit, so they need
 * mToolkit assigned.
 */
using UnityEngine;
using System.Collections;

public class XArmUIObject : UpdateableObject {

	protected UIObject mParent;
	protected float mWidth;
	protected float mHeight;
	protected UIToolkit mToolkit;
	protected bool mHidden;
	protected bool mEnabled;
	protected ActionsController mActionsController;
	
	public XArmUIObject () : base () {}
	
	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
	}
	
	/// <summary>
	/// hidden and enabled only store flags here; subclasses decide what they affect.
	/// </summary>
	public virtual bool hidden {
		get {return mHidden;}
		set {mHidden = value;}
	}
	
	public virtual bool enabled {
		get {return mEnabled;}
		set {mEnabled = value;}
	}
	
	/// <summary>
	/// Read-only here; this class never assigns mWidth or mHeight.
	/// </summary>
	public virtual float width {
		get {return mWidth;}
	}
	
	public virtual float height {
		get {return mHeight;}
	}

	/// <summary>
	/// Unlike x, y and z, this setter does not call updatePositions.
	/// </summary>
	public virtual Vector3 position {
		get {return mParent.position;}
		set {mParent.position = value;}
	}

	public virtual float x {
		get {return mParent.position.x;}
		set {
			mParent.position = new Vector3( value,mParent.position.y,mParent.position.z);
			mToolkit.updatePositions();
		}
	}

	public virtual float z {
		get {return mParent.position.z;}
		set {
			mParent.position = new Vector3( mParent.position.x,mParent.position.y,value);
			mToolkit.updatePositions();
		}
	}
	
	public virtual float y {
		get {return mParent.position.y;}
		set {
			mParent.position = new Vector3( mParent.position.x,value,mParent.position.z);
			mToolkit.updatePositions();
		}
	}

	public virtual UIObject parent {
		get {return mParent;}
	}
}
