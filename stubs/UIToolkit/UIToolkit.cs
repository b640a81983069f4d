// A plain stand-in for the UIToolkit sprite UI library: UIToolkit, the sprite manager that the
// screens build their sprites, buttons, progress bars, joysticks and text blocks on. It sits on a
// child of the "StandardUI" object, whose UI component routes the touches.
using UnityEngine;

public class UIToolkit : UISpriteManager
{
	/// <summary>
	/// Places a copy of the GameObject client (a text block prefab, for instance) in the UI, xPos
	/// pixels from the left and yPos pixels down from the top, at depth z; the copy is the
	/// returned object's client.
	/// </summary>
	public UIGameObject addGameObjectSprite( GameObject client, float xPos, float yPos, int depth )
	{
		GameObject copy;
		if( client != null )
		{
			copy = (GameObject)UnityEngine.Object.Instantiate( client );
		}
		else
		{
			Debug.LogWarning( "UIToolkit.addGameObjectSprite: no GameObject given, an empty one is placed" );
			copy = new GameObject( "UIGameObject" );
		}
		return new UIGameObject( this, copy, xPos, yPos, depth );
	}
}
