// A plain stand-in for the UIToolkit sprite UI library: UIObject, the base of everything the
// library places on the screen, and a plain container that other objects can be parented to.
//
// Coordinates are the library's: the origin is the top left corner of the screen, x grows to the
// right and y grows negative downwards (the middle of a 1024 x 768 screen is (512, -384)); z is
// the depth, a smaller z being nearer the viewer. Every UIObject is carried by a GameObject (its
// client) whose transform holds that position, so parenting, scale and rotation are the engine's
// transform hierarchy; hidden is kept by the object and holds for its parentUIObject's children.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObject
{
	static int _lastSerial;

	/// <summary>Creation order, the tie-break between elements at the same depth (the later wins).</summary>
	internal readonly int serial;
	protected GameObject _client;
	protected UIObject _parentUIObject;
	protected bool _hidden;
	protected Color _color = Color.white;
	internal bool _destroyed;

	/// <summary>Anything the caller wants to keep with the object.</summary>
	public object userData;

	/// <summary>An empty container, placed under the UI object.</summary>
	public UIObject() : this( "UIObject", UI.instance != null ? UI.instance.transform : null )
	{
	}

	/// <summary>Creates the client GameObject under the given transform (none: at the root).</summary>
	protected UIObject( string name, Transform defaultParent )
	{
		serial = ++_lastSerial;
		_client = new GameObject( name );
		if( defaultParent != null )
			_client.transform.parent = defaultParent;
	}

	/// <summary>Wraps a GameObject that exists already (see UIGameObject).</summary>
	protected UIObject( GameObject client )
	{
		serial = ++_lastSerial;
		_client = client;
	}

	/// <summary>The GameObject that carries this object.</summary>
	public GameObject client
	{
		get { return _client; }
	}

	public Transform transform
	{
		get { return _client.transform; }
	}

	/// <summary>The transform this object hangs from; setting it keeps the object where it is on screen.</summary>
	public Transform parent
	{
		get { return transform.parent; }
		set { transform.parent = value; }
	}

	/// <summary>
	/// The UIObject this one moves, scales and hides with. Setting it keeps the object where it is
	/// on screen (as a transform's parent does); null puts it back under its default parent.
	/// </summary>
	public UIObject parentUIObject
	{
		get { return _parentUIObject; }
		set
		{
			_parentUIObject = value;
			transform.parent = value != null ? value.transform : defaultParent;
		}
	}

	/// <summary>Where the client goes when it has no parentUIObject.</summary>
	protected virtual Transform defaultParent
	{
		get { return UI.instance != null ? UI.instance.transform : null; }
	}

	/// <summary>The position on the screen, in the library's coordinates.</summary>
	public virtual Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	/// <summary>The position relative to the parent.</summary>
	public virtual Vector3 localPosition
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public virtual Vector3 localScale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public virtual Vector3 eulerAngles
	{
		get { return transform.eulerAngles; }
		set { transform.eulerAngles = value; }
	}

	/// <summary>Hides the object, and with it every object parented to it through parentUIObject.</summary>
	public virtual bool hidden
	{
		get { return _hidden; }
		set { _hidden = value; }
	}

	public virtual Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			color = new Color( c.r, c.g, c.b, value );
		}
	}

	/// <summary>Positions are applied as they are set, so there is nothing left to bring up to date.</summary>
	public virtual void updateTransform()
	{
	}

	/// <summary>Stops the object's animations and destroys its client (and so the clients below it).</summary>
	public virtual void destroy()
	{
		if( _destroyed )
			return;
		_destroyed = true;
		UIAnimation.stopAllAnimationsForObject( this );
		if( _client != null )
			UnityEngine.Object.Destroy( _client );
	}

	/// <summary>Not destroyed, directly or through a parentUIObject.</summary>
	internal bool isAlive
	{
		get
		{
			for( UIObject o = this; o != null; o = o._parentUIObject )
			{
				if( o._destroyed || o._client == null )
					return false;
			}
			return true;
		}
	}

	/// <summary>Alive and neither hidden itself nor through a parentUIObject.</summary>
	internal bool isShown
	{
		get
		{
			if( !isAlive )
				return false;
			for( UIObject o = this; o != null; o = o._parentUIObject )
			{
				if( o._hidden )
					return false;
			}
			return true;
		}
	}

	#region Animations

	public UIAnimation positionTo( float duration, Vector3 target, Func<float, float> ease )
	{
		return UIAnimation.start( this, UIAnimation.UIAnimationProperty.Position, localPosition, target, duration, ease );
	}

	/// <summary>Jumps to start and moves back to the present position.</summary>
	public UIAnimation positionFrom( float duration, Vector3 start, Func<float, float> ease )
	{
		return UIAnimation.start( this, UIAnimation.UIAnimationProperty.Position, start, localPosition, duration, ease );
	}

	public UIAnimation scaleTo( float duration, Vector3 target, Func<float, float> ease )
	{
		return UIAnimation.start( this, UIAnimation.UIAnimationProperty.Scale, localScale, target, duration, ease );
	}

	/// <summary>Jumps to start and scales back to the present scale.</summary>
	public UIAnimation scaleFrom( float duration, Vector3 start, Func<float, float> ease )
	{
		return UIAnimation.start( this, UIAnimation.UIAnimationProperty.Scale, start, localScale, duration, ease );
	}

	public UIAnimation scaleFromTo( float duration, Vector3 start, Vector3 target, Func<float, float> ease )
	{
		return UIAnimation.start( this, UIAnimation.UIAnimationProperty.Scale, start, target, duration, ease );
	}

	public UIAnimation alphaTo( float duration, float target, Func<float, float> ease )
	{
		return UIAnimation.start( this, alpha, target, duration, ease );
	}

	public UIAnimation alphaFromTo( float duration, float start, float target, Func<float, float> ease )
	{
		return UIAnimation.start( this, start, target, duration, ease );
	}

	public UIAnimation colorFromTo( float duration, Color start, Color target, Func<float, float> ease )
	{
		return UIAnimation.start( this, start, target, duration, ease );
	}

	#endregion
}
