// A plain stand-in for the UIToolkit sprite UI library: UIGameObject, a GameObject of the scene (a
// text block, for instance) placed in the UI like a sprite. Its client is that GameObject: the
// position, parent and scale move the client's transform, and hidden switches the client's
// renderers off and on.
using UnityEngine;

public class UIGameObject : UIObject
{
	readonly UISpriteManager _manager;

	/// <summary>Places client under the toolkit at xPos pixels from the left and yPos pixels down from the top, at depth z.</summary>
	internal UIGameObject( UISpriteManager manager, GameObject client, float xPos, float yPos, int depth )
		: base( client )
	{
		_manager = manager;
		if( manager != null )
		{
			client.transform.parent = manager.transform;
			manager.addElement( this );
		}
		position = new Vector3( xPos, -yPos, depth );
	}

	public UISpriteManager manager
	{
		get { return _manager; }
	}

	protected override Transform defaultParent
	{
		get { return _manager != null ? _manager.transform : base.defaultParent; }
	}

	public override bool hidden
	{
		get { return _hidden; }
		set
		{
			_hidden = value;
			foreach( Renderer r in client.GetComponentsInChildren<Renderer>() )
				r.enabled = !value;
		}
	}

	/// <summary>Takes the object off its toolkit and destroys the client.</summary>
	public override void destroy()
	{
		if( _manager != null )
			_manager.removeElement( this );
		base.destroy();
	}
}
