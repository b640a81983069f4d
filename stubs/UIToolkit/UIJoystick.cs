// A plain stand-in for the UIToolkit sprite UI library: UIJoystick, an on-screen direction pad. A
// touch that begins in its touch area and moves turns into joystickPosition: the touch's offset
// from the pad's centre divided by maxJoystickMovement (in screen pixels), at most 1 long, each
// axis 0 inside the dead zone; x grows to the right and y upwards. It is 0 when no touch holds it.
using UnityEngine;

public class UIJoystick : UITouchableSprite
{
	readonly Rect _hitArea;
	string _highlightedFilename;
	UISprite _background;
	Vector2 _joystickPosition;

	/// <summary>Per axis, the share of the full travel below which the axis reads 0.</summary>
	public Vector2 deadZone;

	/// <summary>How far from the centre, in pixels, a touch reaches the full travel of 1.</summary>
	public float maxJoystickMovement = 50f;

	/// <summary>
	/// A pad of the frame filename, centred xPos pixels from the left and yPos pixels down from the
	/// top; hitArea's size is the touch area around its centre (moved by hitArea's x and y).
	/// </summary>
	internal UIJoystick( UIToolkit manager, string filename, Rect hitArea, float xPos, float yPos )
		: base( manager, filename, xPos, yPos, 1 )
	{
		_hitArea = hitArea;
		_highlightedFilename = filename;
		centerize();
	}

	public static UIJoystick create( UIToolkit manager, string filename, Rect hitArea, float xPos, float yPos )
	{
		return new UIJoystick( manager, filename, hitArea, xPos, yPos );
	}

	/// <summary>Where the held touch puts the stick, each axis between -1 and 1.</summary>
	public Vector2 joystickPosition
	{
		get { return _joystickPosition; }
	}

	/// <summary>The frame shown while a touch holds the pad.</summary>
	public void setJoystickHighlightedFilename( string filename )
	{
		_highlightedFilename = filename;
	}

	/// <summary>A sprite behind the pad, centred on it, that moves, scales and hides with it.</summary>
	public void addBackgroundSprite( string filename )
	{
		if( _background != null )
			_background.destroy();
		_background = new UISprite( manager, filename, 0, 0, 1 );
		_background.centerize();
		_background.parentUIObject = this;
		_background.localPosition = new Vector3( 0f, 0f, 1f );
	}

	public override bool highlighted
	{
		get { return _highlighted; }
		set
		{
			_highlighted = value;
			currentFilename = value ? _highlightedFilename : filename;
		}
	}

	protected override void touchAreaInLocalSpace( out float left, out float bottom, out float right, out float top )
	{
		left = _hitArea.x - _hitArea.width / 2f;
		right = _hitArea.x + _hitArea.width / 2f;
		bottom = -_hitArea.y - _hitArea.height / 2f;
		top = -_hitArea.y + _hitArea.height / 2f;
	}

	internal override void touchBegan( Vector2 point )
	{
		base.touchBegan( point );
		follow( point );
	}

	internal override void touchMoved( Vector2 point )
	{
		highlighted = true;
		follow( point );
	}

	internal override void touchEnded( Vector2 point, bool inside )
	{
		base.touchEnded( point, inside );
		_joystickPosition = Vector2.zero;
	}

	void follow( Vector2 point )
	{
		Vector3 centre = transform.position;
		float travel = maxJoystickMovement * Mathf.Abs( transform.lossyScale.x );
		if( travel <= 0f )
		{
			_joystickPosition = Vector2.zero;
			return;
		}
		Vector2 p = new Vector2( ( point.x - centre.x ) / travel, ( point.y - centre.y ) / travel );
		if( p.magnitude > 1f )
			p = p.normalized;
		if( Mathf.Abs( p.x ) < deadZone.x )
			p.x = 0f;
		if( Mathf.Abs( p.y ) < deadZone.y )
			p.y = 0f;
		_joystickPosition = p;
	}

	internal override void destroyElement()
	{
		_joystickPosition = Vector2.zero;
		if( _background != null )
			_background.destroy();
		base.destroyElement();
	}
}
