// A plain stand-in for the Easing functions that come with the UIToolkit sprite UI library:
// each curve takes the progress t of a tween (0 at its start, 1 at its end) and returns the
// eased progress, 0 at t = 0 and 1 at t = 1.
using System;

namespace Easing
{
	/// <summary>No easing: the progress as it is.</summary>
	public static class Linear
	{
		public static float easeIn( float t )
		{
			return t;
		}

		public static float easeOut( float t )
		{
			return t;
		}

		public static float easeInOut( float t )
		{
			return t;
		}
	}

	/// <summary>A quarter sine wave: slow at the start (easeIn), at the end (easeOut) or at both.</summary>
	public static class Sinusoidal
	{
		public static float easeIn( float t )
		{
			return 1f - (float)Math.Cos( t * Math.PI / 2.0 );
		}

		public static float easeOut( float t )
		{
			return (float)Math.Sin( t * Math.PI / 2.0 );
		}

		public static float easeInOut( float t )
		{
			return 0.5f * ( 1f - (float)Math.Cos( t * Math.PI ) );
		}
	}

	/// <summary>The fourth power of the progress: a sharper start or finish than the sine curves.</summary>
	public static class Quartic
	{
		public static float easeIn( float t )
		{
			return t * t * t * t;
		}

		public static float easeOut( float t )
		{
			float u = 1f - t;
			return 1f - u * u * u * u;
		}

		public static float easeInOut( float t )
		{
			if( t < 0.5f )
				return 8f * t * t * t * t;
			float u = 1f - t;
			return 1f - 8f * u * u * u * u;
		}
	}
}
