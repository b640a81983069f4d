// A plain stand-in for the UIToolkit sprite UI library: UISpriteManager, the component that owns a
// texture atlas and the sprites cut from it. The atlas here is a blank placeholder that holds every
// frame name, each at the one blank size blankFrameWidth x blankFrameHeight, so containsFilename
// is true for every name. The manager keeps its sprites, buttons and placed GameObjects; the UI
// object reads them to route touches and describe the screen.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteManager : MonoBehaviour
{
	/// <summary>The size, in pixels, of every frame of the blank atlas.</summary>
	public const float blankFrameWidth = 128f;
	public const float blankFrameHeight = 64f;

	static readonly List<UISpriteManager> _managers = new List<UISpriteManager>();

	readonly List<UIObject> _elements = new List<UIObject>();

	protected virtual void Awake()
	{
		if( !_managers.Contains( this ) )
			_managers.Add( this );
	}

	protected virtual void OnDestroy()
	{
		_managers.Remove( this );
	}

	/// <summary>The size of a frame of the atlas: the blank size, whatever the name.</summary>
	internal static Vector2 frameSize( string filename )
	{
		return new Vector2( blankFrameWidth, blankFrameHeight );
	}

	/// <summary>Whether the atlas holds the frame: the blank atlas holds every name.</summary>
	public bool containsFilename( string filename )
	{
		return true;
	}

	/// <summary>A sprite at the top left corner of the screen, at depth 1.</summary>
	public UISprite addSprite( string filename )
	{
		return addSprite( filename, 0, 0, 1 );
	}

	/// <summary>A sprite xPos pixels from the left and yPos pixels down from the top, at depth 1.</summary>
	public UISprite addSprite( string filename, float xPos, float yPos )
	{
		return addSprite( filename, xPos, yPos, 1 );
	}

	public UISprite addSprite( string filename, float xPos, float yPos, int depth )
	{
		return new UISprite( this, filename, xPos, yPos, depth );
	}

	/// <summary>Takes an element off the manager and destroys it.</summary>
	public void removeElement( UISprite sprite )
	{
		if( sprite == null )
			return;
		_elements.Remove( sprite );
		sprite.destroyElement();
	}

	internal void removeElement( UIGameObject element )
	{
		_elements.Remove( element );
	}

	/// <summary>Positions are applied as they are set, so there is nothing left to bring up to date.</summary>
	public void updatePositions()
	{
	}

	internal void addElement( UIObject element )
	{
		_elements.Add( element );
	}

	/// <summary>The live managers' elements that are still alive, in the order they were made.</summary>
	internal static List<UIObject> allElements()
	{
		List<UIObject> all = new List<UIObject>();
		foreach( UISpriteManager m in _managers.ToArray() )
		{
			if( m == null )
			{
				_managers.Remove( m );
				continue;
			}
			m._elements.RemoveAll( e => !e.isAlive );
			all.AddRange( m._elements );
		}
		all.Sort( ( a, b ) => a.serial.CompareTo( b.serial ) );
		return all;
	}
}
