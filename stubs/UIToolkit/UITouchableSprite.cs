// A plain stand-in for the UIToolkit sprite UI library: UITouchableSprite, the sprite that touches
// reach (UIButton, UIJoystick). The UI object hands each touch of Input.touches to the nearest
// touchable sprite under it (see UI.Update); this class tests the touch area and keeps the
// highlighted state.
using UnityEngine;

public abstract class UITouchableSprite : UISprite
{
	protected bool _highlighted;

	/// <summary>Whether touches reach the sprite at all.</summary>
	public bool touchEnabled = true;

	/// <summary>How far the touch area reaches beyond the drawn frame, in screen pixels.</summary>
	public UIEdgeOffsets normalTouchOffsets;

	protected UITouchableSprite( UISpriteManager manager, string filename, float xPos, float yPos, int depth )
		: base( manager, filename, xPos, yPos, depth )
	{
	}

	/// <summary>True while a touch that began on the sprite is held on it.</summary>
	public virtual bool highlighted
	{
		get { return _highlighted; }
		set { _highlighted = value; }
	}

	/// <summary>Whether a touch now would reach this sprite: alive, shown and touchEnabled.</summary>
	internal bool acceptsTouches
	{
		get { return touchEnabled && isShown; }
	}

	/// <summary>The touch area in the sprite's own space (its frame, unless a subclass says otherwise).</summary>
	protected virtual void touchAreaInLocalSpace( out float left, out float bottom, out float right, out float top )
	{
		frameInLocalSpace( out left, out bottom, out right, out top );
	}

	/// <summary>Whether a point in the library's coordinates falls in the touch area.</summary>
	internal bool hitTest( Vector2 point )
	{
		float left, bottom, right, top;
		touchAreaInLocalSpace( out left, out bottom, out right, out top );
		Vector4 box = boundsOnScreen( left, bottom, right, top );
		return point.x >= box.x - normalTouchOffsets.left && point.x <= box.z + normalTouchOffsets.right
			&& point.y >= box.y - normalTouchOffsets.bottom && point.y <= box.w + normalTouchOffsets.top;
	}

	/// <summary>A touch began on the sprite (point in the library's coordinates).</summary>
	internal virtual void touchBegan( Vector2 point )
	{
		highlighted = true;
	}

	/// <summary>A touch that began on the sprite moved (or stayed): highlighted while it is on it.</summary>
	internal virtual void touchMoved( Vector2 point )
	{
		highlighted = hitTest( point );
	}

	/// <summary>A touch that began on the sprite ended; inside tells whether it ended on it.</summary>
	internal virtual void touchEnded( Vector2 point, bool inside )
	{
		highlighted = false;
	}

	internal override void destroyElement()
	{
		_highlighted = false;
		base.destroyElement();
	}
}
