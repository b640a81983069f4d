// A plain stand-in for the UIToolkit sprite UI library: UIAnimation, a tween of one property of a
// UIObject (local position, local scale, alpha or colour) from a start value to a target value
// over a duration, shaped by an Easing curve. The UI object's Update advances every running tween
// by the engine's Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimation
{
	internal enum UIAnimationProperty
	{
		Position,
		Scale,
		Alpha,
		Color
	}

	static readonly List<UIAnimation> _running = new List<UIAnimation>();

	readonly UIObject _target;
	readonly UIAnimationProperty _property;
	readonly float _duration;
	readonly Func<float, float> _ease;
	Vector3 _fromVector, _toVector;
	Color _fromColor, _toColor;
	float _elapsed;
	bool _reversing;
	bool _isRunning;

	/// <summary>Once the target is reached, runs back to the start over the same duration.</summary>
	public bool autoreverse;

	/// <summary>Called once when the tween has finished (after the way back if it autoreverses).</summary>
	public Action onComplete;

	UIAnimation( UIObject target, UIAnimationProperty property, float duration, Func<float, float> ease )
	{
		_target = target;
		_property = property;
		_duration = duration;
		_ease = ease != null ? ease : Easing.Linear.easeIn;
	}

	internal static UIAnimation start( UIObject target, UIAnimationProperty property, Vector3 from, Vector3 to, float duration, Func<float, float> ease )
	{
		UIAnimation a = new UIAnimation( target, property, duration, ease );
		a._fromVector = from;
		a._toVector = to;
		a.begin();
		return a;
	}

	internal static UIAnimation start( UIObject target, float fromAlpha, float toAlpha, float duration, Func<float, float> ease )
	{
		UIAnimation a = new UIAnimation( target, UIAnimationProperty.Alpha, duration, ease );
		a._fromColor = new Color( 0, 0, 0, fromAlpha );
		a._toColor = new Color( 0, 0, 0, toAlpha );
		a.begin();
		return a;
	}

	internal static UIAnimation start( UIObject target, Color from, Color to, float duration, Func<float, float> ease )
	{
		UIAnimation a = new UIAnimation( target, UIAnimationProperty.Color, duration, ease );
		a._fromColor = from;
		a._toColor = to;
		a.begin();
		return a;
	}

	/// <summary>True until the tween has finished or been stopped.</summary>
	public bool running
	{
		get { return _isRunning; }
	}

	/// <summary>Puts the target at the start value at once and lets the frames do the rest.</summary>
	void begin()
	{
		_isRunning = true;
		apply( 0f );
		_running.Add( this );
	}

	/// <summary>Stops the tween where it is, without calling onComplete.</summary>
	public void stop()
	{
		_isRunning = false;
		_running.Remove( this );
	}

	/// <summary>Stops every running tween.</summary>
	public static void stopAllAnimations()
	{
		foreach( UIAnimation a in _running.ToArray() )
			a.stop();
	}

	/// <summary>Stops the tweens of one object (tweens of its children go on).</summary>
	public static void stopAllAnimationsForObject( object obj )
	{
		foreach( UIAnimation a in _running.ToArray() )
		{
			if( ReferenceEquals( a._target, obj ) )
				a.stop();
		}
	}

	/// <summary>Advances every running tween by deltaTime seconds (called by UI.Update).</summary>
	internal static void tick( float deltaTime )
	{
		foreach( UIAnimation a in _running.ToArray() )
		{
			if( !a._isRunning )
				continue;
			if( !a._target.isAlive )
			{
				a.stop();
				continue;
			}
			a.advance( deltaTime );
		}
	}

	void advance( float deltaTime )
	{
		_elapsed += deltaTime;
		float t = _duration > 0f ? Mathf.Clamp01( _elapsed / _duration ) : 1f;
		apply( _reversing ? 1f - t : t );
		if( t < 1f )
			return;

		if( autoreverse && !_reversing )
		{
			_reversing = true;
			_elapsed = 0f;
			return;
		}

		stop();
		if( onComplete != null )
			onComplete();
	}

	/// <summary>Sets the target's property at progress t (0 = start, 1 = target value).</summary>
	void apply( float t )
	{
		float e = _ease( t );
		switch( _property )
		{
			case UIAnimationProperty.Position:
				_target.localPosition = lerpUnclamped( _fromVector, _toVector, e );
				break;
			case UIAnimationProperty.Scale:
				_target.localScale = lerpUnclamped( _fromVector, _toVector, e );
				break;
			case UIAnimationProperty.Alpha:
				_target.alpha = _fromColor.a + ( _toColor.a - _fromColor.a ) * e;
				break;
			case UIAnimationProperty.Color:
				_target.color = new Color(
					_fromColor.r + ( _toColor.r - _fromColor.r ) * e,
					_fromColor.g + ( _toColor.g - _fromColor.g ) * e,
					_fromColor.b + ( _toColor.b - _fromColor.b ) * e,
					_fromColor.a + ( _toColor.a - _fromColor.a ) * e );
				break;
		}
	}

	static Vector3 lerpUnclamped( Vector3 a, Vector3 b, float t )
	{
		return new Vector3( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t );
	}
}
