// A plain stand-in for the UIToolkit sprite UI library: UI, the component of the "StandardUI"
// object, one a scene, whose children carry the UIToolkit components. Each frame its Update hands
// the touches of Input.touches to the buttons and joysticks and advances the running tweens and
// sprite flip-books; touch sounds play through its AudioSource. describeScreen lists what is on
// the screen. Nothing is drawn.
//
// Touch routing: a touch that begins goes to the touchable sprite under it that is alive, shown
// and touchEnabled and nearest the viewer (the smallest z; at the same z, the one made last); that
// sprite then gets the touch's moves and its end, wherever they are. Touch positions are Unity's
// screen points (origin bottom left), turned into the library's coordinates (origin top left, y
// negative downwards).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UI : MonoBehaviour
{
	/// <summary>The screen size above which the HD sprite sizes are chosen.</summary>
	const int maxWidthOrHeightForSD = 960;

	/// <summary>The UI of the running scene.</summary>
	public static UI instance;

	/// <summary>Whether the screen is large enough for HD sizes (1024 x 768 is).</summary>
	public bool isHD;

	/// <summary>2 on an HD screen, 1 otherwise: the factor the screens scale their pixel offsets by.</summary>
	public int hdMultiplier = 1;

	AudioSource _audioSource;

	/// <summary>Which touchable sprite each finger's touch began on (null: it began on none).</summary>
	readonly Dictionary<int, UITouchableSprite> _touchTargets = new Dictionary<int, UITouchableSprite>();

	void Awake()
	{
		instance = this;
		isHD = Mathf.Max( Screen.width, Screen.height ) > maxWidthOrHeightForSD;
		hdMultiplier = isHD ? 2 : 1;
		_audioSource = GetComponent<AudioSource>();
		if( _audioSource == null )
			_audioSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>The first toolkit below the UI object (the first of GetComponentsInChildren).</summary>
	public static UIToolkit firstToolkit
	{
		get
		{
			if( instance == null )
				return null;
			UIToolkit[] toolkits = instance.GetComponentsInChildren<UIToolkit>();
			return toolkits.Length > 0 ? toolkits[0] : null;
		}
	}

	void Update()
	{
		routeTouches();
		UIAnimation.tick( Time.deltaTime );
		UISpriteAnimation.tick( Time.deltaTime );
	}

	internal void playSound( AudioClip clip )
	{
		if( clip != null && _audioSource != null )
			_audioSource.PlayOneShot( clip );
	}

	#region Touches

	void routeTouches()
	{
		Touch[] touches = Input.touches;
		if( touches == null )
			return;
		foreach( Touch touch in touches )
		{
			Vector2 point = new Vector2( touch.position.x, touch.position.y - Screen.height );
			UITouchableSprite target;
			bool known = _touchTargets.TryGetValue( touch.fingerId, out target );
			switch( touch.phase )
			{
				case TouchPhase.Began:
					target = touchableAt( point );
					_touchTargets[touch.fingerId] = target;
					if( target != null )
						target.touchBegan( point );
					break;

				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					if( target != null && target.isAlive )
						target.touchMoved( point );
					break;

				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					_touchTargets.Remove( touch.fingerId );
					if( !known )
					{
						// A touch that began and ended between two frames: it begins here first.
						target = touchableAt( point );
						if( target == null )
							break;
						target.touchBegan( point );
					}
					if( target != null && target.isAlive )
					{
						bool inside = touch.phase == TouchPhase.Ended && target.acceptsTouches && target.hitTest( point );
						target.touchEnded( point, inside );
					}
					break;
			}
		}
	}

	/// <summary>The touchable sprite a touch beginning at point (library coordinates) reaches, or null.</summary>
	static UITouchableSprite touchableAt( Vector2 point )
	{
		UITouchableSprite best = null;
		foreach( UIObject e in UISpriteManager.allElements() )
		{
			UITouchableSprite t = e as UITouchableSprite;
			if( t == null || !t.acceptsTouches || !t.hitTest( point ) )
				continue;
			// Elements come in the order they were made, so at the same depth the later one wins.
			if( best == null || t.depth <= best.depth )
				best = t;
		}
		return best;
	}

	#endregion

	#region Screen description

	/// <summary>
	/// One line per shown sprite, button, joystick and text block, in the order they were made:
	/// <c>button Login_Up.png x=448 y=122 w=128 h=64</c>, <c>sprite ...</c>, <c>joystick ...</c>,
	/// <c>text "..." ...</c>. The rect is in Unity's screen coordinates (origin bottom left, the
	/// coordinates a tap takes), so a tap at its centre lands on the element; a text's rect is an
	/// estimate from its length and font size. " alpha=.." follows when the element is not opaque.
	/// </summary>
	/// <summary>Whether a box (xMin, yMin, xMax, yMax, in the library's coordinates) overlaps the screen: what lies off it is not seen.</summary>
	static bool onScreen( Vector4 box )
	{
		return box.z > 0 && box.x < Screen.width && Screen.height + box.w > 0 && box.y < 0;
	}

	public static List<string> describeScreen()
	{
		List<string> lines = new List<string>();
		foreach( UIObject e in UISpriteManager.allElements() )
		{
			if( !e.isShown )
				continue;
			UISprite sprite = e as UISprite;
			if( sprite != null )
			{
				string kind = sprite is UIButton ? "button" : sprite is UIJoystick ? "joystick" : "sprite";
				if( !onScreen( sprite.frameOnScreen() ) || sprite.alpha <= 0f )
					continue;
				lines.Add( kind + " " + sprite.filename + " " + rectText( sprite.frameOnScreen() ) + alphaText( sprite.alpha ) );
				continue;
			}
			UIGameObject go = e as UIGameObject;
			if( go != null )
			{
				foreach( TextMesh mesh in go.client.GetComponentsInChildren<TextMesh>() )
				{
					if( string.IsNullOrEmpty( mesh.text ) )
						continue;
					if( !onScreen( textOnScreen( mesh ) ) )
						continue;
					string text = mesh.text.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ).Replace( "\n", "\\n" ).Replace( "\r", "" );
					lines.Add( "text \"" + text + "\" " + rectText( textOnScreen( mesh ) ) );
				}
			}
		}
		return lines;
	}

	/// <summary>A text's estimated box in the library's coordinates (xMin, yMin, xMax, yMax).</summary>
	static Vector4 textOnScreen( TextMesh mesh )
	{
		string[] textLines = mesh.text.Replace( "\r", "" ).Split( '\n' );
		int longest = 0;
		foreach( string l in textLines )
			longest = Mathf.Max( longest, l.Length );
		float size = mesh.fontSize > 0 ? mesh.fontSize : 16;
		float w = longest * size * 0.6f;
		float h = textLines.Length * size;

		float left, top;
		switch( mesh.anchor )
		{
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				left = -w / 2f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				left = -w;
				break;
			default:
				left = 0f;
				break;
		}
		switch( mesh.anchor )
		{
			case TextAnchor.MiddleLeft:
			case TextAnchor.MiddleCenter:
			case TextAnchor.MiddleRight:
				top = h / 2f;
				break;
			case TextAnchor.LowerLeft:
			case TextAnchor.LowerCenter:
			case TextAnchor.LowerRight:
				top = h;
				break;
			default:
				top = 0f;
				break;
		}
		Vector3 p = mesh.transform.position;
		return new Vector4( p.x + left, p.y + top - h, p.x + left + w, p.y + top );
	}

	/// <summary>"x=.. y=.. w=.. h=..": a box in library coordinates as a rect in Unity's screen coordinates.</summary>
	static string rectText( Vector4 box )
	{
		return "x=" + number( box.x ) + " y=" + number( Screen.height + box.y )
			+ " w=" + number( box.z - box.x ) + " h=" + number( box.w - box.y );
	}

	static string alphaText( float alpha )
	{
		return alpha < 1f ? " alpha=" + number( alpha ) : "";
	}

	static string number( float value )
	{
		return System.Math.Round( value, 2 ).ToString( "0.##", CultureInfo.InvariantCulture );
	}

	#endregion
}
