// A plain stand-in for the UIToolkit sprite UI library: UIProgressBar, a border sprite with a bar
// sprite inside it whose width follows value (0 = empty, 1 = full). The bar fills from the left,
// or from the right when flipped.
using UnityEngine;

public class UIProgressBar : UISprite
{
	readonly UISprite _bar;
	readonly float _barXOffset;
	readonly float _barYOffset;
	readonly float _barFrameWidth;
	float _barFullWidth;
	float _value = 1f;
	bool _flipped;

	/// <summary>
	/// The border sprite borderFilename at xPos pixels from the left and yPos pixels down from the
	/// top, with the bar barFilename inside it, barxOffset pixels in and baryOffset pixels down.
	/// </summary>
	internal UIProgressBar( UIToolkit manager, string barFilename, string borderFilename, int barxOffset, int baryOffset, float xPos, float yPos, int depth )
		: base( manager, borderFilename, xPos, yPos, depth )
	{
		_barXOffset = barxOffset;
		_barYOffset = baryOffset;
		_bar = new UISprite( manager, barFilename, 0, 0, depth );
		_bar.parentUIObject = this;
		_barFrameWidth = _bar.width;
		_barFullWidth = _barFrameWidth;
		layoutBar();
	}

	public static UIProgressBar create( UIToolkit manager, string barFilename, string borderFilename, int barxOffset, int baryOffset, float xPos, float yPos )
	{
		return new UIProgressBar( manager, barFilename, borderFilename, barxOffset, baryOffset, xPos, yPos, 1 );
	}

	/// <summary>The fill sprite.</summary>
	public UISprite bar
	{
		get { return _bar; }
	}

	/// <summary>How full the bar is, kept between 0 and 1.</summary>
	public float value
	{
		get { return _value; }
		set
		{
			_value = Mathf.Clamp01( value );
			layoutBar();
		}
	}

	/// <summary>Fills from the right-hand end instead of the left.</summary>
	public bool flipped
	{
		get { return _flipped; }
		set
		{
			_flipped = value;
			layoutBar();
		}
	}

	/// <summary>Resizes the border; the full bar keeps its share of the border's width.</summary>
	public override void setSize( float width, float height )
	{
		float oldWidth = _width;
		base.setSize( width, height );
		if( _bar != null && oldWidth > 0f )
		{
			_barFullWidth = _barFullWidth * width / oldWidth;
			layoutBar();
		}
	}

	/// <summary>The colour of the whole bar, border and fill.</summary>
	public override Color color
	{
		get { return base.color; }
		set
		{
			base.color = value;
			if( _bar != null )
				_bar.color = value;
		}
	}

	public override void centerize()
	{
		base.centerize();
		layoutBar();
	}

	void layoutBar()
	{
		if( _bar == null )
			return;
		float w = _barFullWidth * _value;
		_bar.setSize( w, _bar.height );
		float x = _flipped ? _barXOffset + ( _barFullWidth - w ) : _barXOffset;
		// The bar's corner sits in the border's frame, whose top left is at the origin or half a
		// frame up and left of it once centerized.
		float left = _centered ? -width / 2f : 0f;
		float top = _centered ? height / 2f : 0f;
		_bar.localPosition = new Vector3( left + x, top - _barYOffset, 0f );
	}

	internal override void destroyElement()
	{
		if( _bar != null )
			_bar.destroy();
		base.destroyElement();
	}
}
