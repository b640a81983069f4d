// A plain stand-in for the UIToolkit sprite UI library: UISprite, one frame of a toolkit's atlas
// placed on the screen. Nothing is drawn; the sprite keeps its frame name, its size, its anchor
// (the top left corner, or the centre once centerize() is called) and its colour, and works out
// the rectangle it covers on the screen from its transform.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : UIObject
{
	protected UISpriteManager _manager;
	protected string _filename;
	protected string _currentFilename;
	protected float _width;
	protected float _height;
	protected bool _centered;
	readonly Dictionary<string, UISpriteAnimation> _spriteAnimations = new Dictionary<string, UISpriteAnimation>();

	/// <summary>
	/// A sprite of the frame filename at xPos pixels from the left and yPos pixels down from the
	/// top of the screen, at depth z; its size is the frame's.
	/// </summary>
	internal UISprite( UISpriteManager manager, string filename, float xPos, float yPos, int depth )
		: base( typeof( UISprite ).Name, manager != null ? manager.transform : null )
	{
		_manager = manager;
		_filename = filename;
		_currentFilename = filename;
		Vector2 size = UISpriteManager.frameSize( filename );
		_width = size.x;
		_height = size.y;
		position = new Vector3( xPos, -yPos, depth );
		if( manager != null )
			manager.addElement( this );
	}

	public UISpriteManager manager
	{
		get { return _manager; }
	}

	protected override Transform defaultParent
	{
		get { return _manager != null ? _manager.transform : base.defaultParent; }
	}

	/// <summary>The frame the sprite was made with.</summary>
	internal string filename
	{
		get { return _filename; }
	}

	/// <summary>The frame shown now (a sprite animation or a highlighted button changes it).</summary>
	internal string currentFilename
	{
		get { return _currentFilename; }
		set { _currentFilename = value; }
	}

	/// <summary>The width in pixels, before the transform's scale.</summary>
	public virtual float width
	{
		get { return _width; }
	}

	/// <summary>The height in pixels, before the transform's scale.</summary>
	public virtual float height
	{
		get { return _height; }
	}

	public virtual void setSize( float width, float height )
	{
		_width = width;
		_height = height;
	}

	/// <summary>Makes the position the centre of the sprite rather than its top left corner.</summary>
	public virtual void centerize()
	{
		_centered = true;
	}

	/// <summary>
	/// Places the sprite's top left corner percentFromTop of the screen height down from the top
	/// and percentFromLeft of the screen width in from the left (0.5 is the middle).
	/// </summary>
	public void positionFromTopLeft( float percentFromTop, float percentFromLeft )
	{
		Vector3 corner = new Vector3( percentFromLeft * Screen.width, -percentFromTop * Screen.height, position.z );
		position = corner + anchorOffsetFromTopLeft();
	}

	/// <summary>Places the sprite's centre at the centre of the screen.</summary>
	public void positionCenter()
	{
		Vector3 middle = new Vector3( Screen.width / 2f, -Screen.height / 2f, position.z );
		position = middle + anchorOffsetFromTopLeft() - new Vector3( scaledWidth / 2f, -scaledHeight / 2f, 0f );
	}

	float scaledWidth
	{
		get { return width * Mathf.Abs( transform.lossyScale.x ); }
	}

	float scaledHeight
	{
		get { return height * Mathf.Abs( transform.lossyScale.y ); }
	}

	/// <summary>From the sprite's top left corner to its position, on the screen.</summary>
	Vector3 anchorOffsetFromTopLeft()
	{
		if( !_centered )
			return Vector3.zero;
		return new Vector3( scaledWidth / 2f, -scaledHeight / 2f, 0f );
	}

	/// <summary>
	/// Adds a named flip-book of frames shown frameTime seconds each; play it with
	/// playSpriteAnimation.
	/// </summary>
	public UISpriteAnimation addSpriteAnimation( string name, float frameTime, params string[] filenames )
	{
		UISpriteAnimation a = new UISpriteAnimation( this, frameTime, filenames );
		_spriteAnimations[name] = a;
		return a;
	}

	/// <summary>Plays the named flip-book loopCount times over, then leaves its last frame showing.</summary>
	public void playSpriteAnimation( string name, int loopCount )
	{
		UISpriteAnimation a;
		if( !_spriteAnimations.TryGetValue( name, out a ) )
		{
			Debug.LogWarning( "UISprite: no sprite animation named " + name );
			return;
		}
		foreach( UISpriteAnimation other in _spriteAnimations.Values )
			other.stop();
		a.play( loopCount );
	}

	/// <summary>Removes the sprite from its toolkit and destroys it.</summary>
	public override void destroy()
	{
		if( _manager != null )
			_manager.removeElement( this );
		else
			destroyElement();
	}

	/// <summary>The destruction proper, once the toolkit has let go of the sprite.</summary>
	internal virtual void destroyElement()
	{
		foreach( UISpriteAnimation a in _spriteAnimations.Values )
			a.stop();
		base.destroy();
	}

	/// <summary>The sprite's frame in its own space: the transform's unscaled units around its origin.</summary>
	protected void frameInLocalSpace( out float left, out float bottom, out float right, out float top )
	{
		if( _centered )
		{
			left = -width / 2f;
			right = width / 2f;
			bottom = -height / 2f;
			top = height / 2f;
		}
		else
		{
			left = 0f;
			right = width;
			bottom = -height;
			top = 0f;
		}
	}

	/// <summary>
	/// The box around a rectangle of the sprite's own space once placed on the screen, in the
	/// library's coordinates (y negative downwards): xMin, yMin, xMax, yMax.
	/// </summary>
	protected Vector4 boundsOnScreen( float left, float bottom, float right, float top )
	{
		Transform t = transform;
		Vector3[] corners = {
			t.TransformPoint( new Vector3( left, bottom, 0f ) ),
			t.TransformPoint( new Vector3( right, bottom, 0f ) ),
			t.TransformPoint( new Vector3( left, top, 0f ) ),
			t.TransformPoint( new Vector3( right, top, 0f ) )
		};
		float xMin = corners[0].x, xMax = corners[0].x, yMin = corners[0].y, yMax = corners[0].y;
		for( int i = 1; i < corners.Length; i++ )
		{
			xMin = Mathf.Min( xMin, corners[i].x );
			xMax = Mathf.Max( xMax, corners[i].x );
			yMin = Mathf.Min( yMin, corners[i].y );
			yMax = Mathf.Max( yMax, corners[i].y );
		}
		return new Vector4( xMin, yMin, xMax, yMax );
	}

	/// <summary>The drawn frame on the screen, in the library's coordinates (xMin, yMin, xMax, yMax).</summary>
	internal Vector4 frameOnScreen()
	{
		float left, bottom, right, top;
		frameInLocalSpace( out left, out bottom, out right, out top );
		return boundsOnScreen( left, bottom, right, top );
	}

	/// <summary>The depth of the sprite on the screen: the smaller, the nearer.</summary>
	internal float depth
	{
		get { return transform.position.z; }
	}
}

/// <summary>
/// A flip-book on a sprite: its frames shown in turn, each for frameTime seconds, a given number of
/// times over. The UI object's Update advances it.
/// </summary>
public class UISpriteAnimation
{
	static readonly List<UISpriteAnimation> _playing = new List<UISpriteAnimation>();

	readonly UISprite _sprite;
	readonly float _frameTime;
	readonly string[] _filenames;
	int _loopsLeft;
	int _frame;
	float _timeInFrame;

	internal UISpriteAnimation( UISprite sprite, float frameTime, string[] filenames )
	{
		_sprite = sprite;
		_frameTime = frameTime;
		_filenames = filenames != null ? filenames : new string[0];
	}

	internal void play( int loopCount )
	{
		if( _filenames.Length == 0 )
			return;
		_loopsLeft = Mathf.Max( 1, loopCount );
		_frame = 0;
		_timeInFrame = 0f;
		_sprite.currentFilename = _filenames[0];
		if( !_playing.Contains( this ) )
			_playing.Add( this );
	}

	internal void stop()
	{
		_playing.Remove( this );
	}

	/// <summary>Advances every playing flip-book by deltaTime seconds (called by UI.Update).</summary>
	internal static void tick( float deltaTime )
	{
		foreach( UISpriteAnimation a in _playing.ToArray() )
		{
			if( !a._sprite.isAlive )
				a.stop();
			else
				a.advance( deltaTime );
		}
	}

	void advance( float deltaTime )
	{
		_timeInFrame += deltaTime;
		while( _frameTime > 0f && _timeInFrame >= _frameTime )
		{
			_timeInFrame -= _frameTime;
			_frame++;
			if( _frame >= _filenames.Length )
			{
				_loopsLeft--;
				if( _loopsLeft <= 0 )
				{
					stop();
					return;
				}
				_frame = 0;
			}
			_sprite.currentFilename = _filenames[_frame];
		}
	}
}
