/*
 * Records one finger's touch from start to its latest update, with the action name SwipeDetection
 * assigns on release. The constructor stores the starting touch as both start and last, so
 * totalDistance starts at zero; OnMoved, OnStationary and OnEnded only replace the last touch.
 */
using UnityEngine;

public class SwipeTouch
{
	public const string ACTION_SWIPELEFT = "swipeLeft";
	
	public const string ACTION_SWIPERIGHT = "swipeRight";
	
	public const string ACTION_SWIPEUP = "swipeUp";
	
	public const string ACTION_SWIPEDOWN = "swipeDown";
	
	public const string ACTION_TAP = "tap";
	
	public const string ACTION_SWIPERELEASEOUTSIDE = "releaseOutside";
	
	protected Touch mStartingTouch;
	
	protected Touch mLastTouch;
	
	protected int mFingerId;
	
	protected SwipeDetection mDetector;
	
	protected Vector2 mPosition;
	
	protected string mFinalAction;

	public string finalAction
	{
		get
		{
			return this.mFinalAction;
		}
		set
		{
			this.mFinalAction = value;
		}
	}

	public SwipeDetection detector
	{
		get
		{
			return this.mDetector;
		}
	}

	public int fingerId
	{
		get
		{
			return this.mFingerId;
		}
	}

	/// <summary>
	/// Start minus last, so rightward or upward finger movement gives negative components.
	/// </summary>
	public Vector2 totalDistance
	{
		get
		{
			return this.mStartingTouch.position - this.mLastTouch.position;
		}
	}

	public Vector2 position
	{
		get
		{
			return this.mPosition;
		}
		set
		{
			this.mPosition = value;
		}
	}

	public SwipeTouch(Touch aStartingTouch, SwipeDetection aDetector)
	{
		this.mStartingTouch = aStartingTouch;
		this.mLastTouch = aStartingTouch;
		this.mFingerId = aStartingTouch.fingerId;
		this.mDetector = aDetector;
	}

	public void OnMoved(Touch aNewTouch)
	{
		this.mLastTouch = aNewTouch;
	}

	public void OnStationary(Touch aStationaryTouch)
	{
		this.mLastTouch = aStationaryTouch;
	}

	public void OnEnded(Touch aEndTouch)
	{
		this.mLastTouch = aEndTouch;
	}
}
