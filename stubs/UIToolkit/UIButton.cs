// A plain stand-in for the UIToolkit sprite UI library: UIButton, a touchable sprite with an up
// frame and a down (highlighted) frame. A touch that begins on it highlights it, raises
// onTouchDown and plays touchDownSound; ending on it raises onTouchUpInside and onTouchUp and plays
// touchUpSound; ending elsewhere only takes the highlight off.
using System;
using UnityEngine;

public class UIButton : UITouchableSprite
{
	protected string _highlightedFilename;

	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUpInside;
	public event Action<UIButton> onTouchUp;

	/// <summary>Played through the UI object's AudioSource when a touch begins on the button.</summary>
	public AudioClip touchDownSound;
	/// <summary>Played through the UI object's AudioSource when a touch ends on the button.</summary>
	public AudioClip touchUpSound;

	internal UIButton( UIToolkit manager, string filename, string highlightedFilename, float xPos, float yPos, int depth )
		: base( manager, filename, xPos, yPos, depth )
	{
		_highlightedFilename = highlightedFilename;
	}

	public static UIButton create( UIToolkit manager, string filename, string highlightedFilename )
	{
		return create( manager, filename, highlightedFilename, 0, 0, 1 );
	}

	/// <summary>A button xPos pixels from the left and yPos pixels down from the top, at depth 1.</summary>
	public static UIButton create( UIToolkit manager, string filename, string highlightedFilename, float xPos, float yPos )
	{
		return create( manager, filename, highlightedFilename, xPos, yPos, 1 );
	}

	public static UIButton create( UIToolkit manager, string filename, string highlightedFilename, float xPos, float yPos, int depth )
	{
		return new UIButton( manager, filename, highlightedFilename, xPos, yPos, depth );
	}

	/// <summary>Shows the down frame while highlighted, the up frame otherwise.</summary>
	public override bool highlighted
	{
		get { return _highlighted; }
		set
		{
			_highlighted = value;
			currentFilename = value && !string.IsNullOrEmpty( _highlightedFilename ) ? _highlightedFilename : filename;
		}
	}

	internal override void touchBegan( Vector2 point )
	{
		base.touchBegan( point );
		if( touchDownSound != null && UI.instance != null )
			UI.instance.playSound( touchDownSound );
		if( onTouchDown != null )
			onTouchDown( this );
	}

	internal override void touchEnded( Vector2 point, bool inside )
	{
		base.touchEnded( point, inside );
		if( !inside )
			return;
		if( touchUpSound != null && UI.instance != null )
			UI.instance.playSound( touchUpSound );
		if( onTouchUpInside != null )
			onTouchUpInside( this );
		if( onTouchUp != null )
			onTouchUp( this );
	}
}
