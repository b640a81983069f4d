/*
 * Tracks touches that begin inside a screen rectangle and classifies each one when it ends.
 * OnUpdate first opens a SwipeTouch per finger that starts inside the rect, then feeds every open
 * SwipeTouch the latest Input.touches state through OnTouchedInRect. A finished touch becomes a
 * tap, a directional swipe or a release outside, is stamped with the matching SwipeTouch action
 * name, raised through the matching event, and its slot is freed.
 */
using System;
using System.Collections;
using UnityEngine;

public class SwipeDetection : UpdateableObject
{
	public delegate void SwipeDelegate (SwipeTouch st);
	
	public event SwipeDelegate onLeftSwipe;
	
	public event SwipeDelegate onRightSwipe;
	
	public event SwipeDelegate onUpSwipe;
	
	public event SwipeDelegate onDownSwipe;
	
	public event SwipeDelegate onTap;
	
	public event SwipeDelegate onReleaseOutside;
	
	public event SwipeDelegate onPress;
	
	public event SwipeDelegate onEditorError;
	
	protected float mMinimumDistanceForSwipe = 20f;
	
	protected float mAutoSwipeDistance = 40f;
	
	protected StateController mStateController;
	
	protected Rect mRect;
	
	protected bool mTouched;
	
	protected Touch mCurrentTouch;
	
	protected Vector2 mTouchStart;
	
	protected int mFingerId;
	
	protected SwipeTouch[] mCurrentTouches;

	/// <summary>
	/// Converts a rect given with its origin at the top into the bottom-origin space of touch
	/// positions: on a 1000 px high screen, y 100 and height 200 become y 700.
	/// </summary>
	public Rect swipeRect
	{
		set
		{
			this.mRect = new Rect(value.x, Screen.height - value.y - value.height, value.width, value.height);
		}
	}

	public SwipeDetection()
	{
	}

	/// <summary>
	/// The rect defaults to the full screen; ten slots hold open touches indexed by finger id.
	/// </summary>
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		this.swipeRect = new Rect(0f, 0f, Screen.width, Screen.height);
		this.mCurrentTouches = new SwipeTouch[10];
	}

	/// <summary>
	/// New touches are registered before tracking, so a touch that began this frame is also updated
	/// in the same call.
	/// </summary>
	public override void OnUpdate()
	{
		for (int i = 0; i < Input.touches.Length; i++)
		{
			Touch touch = Input.touches[i];
			if (this.mRect.Contains(touch.position) && touch.phase == TouchPhase.Began)
			{
				SwipeTouch swipeTouch = new SwipeTouch(touch, this);
				this.mCurrentTouches[touch.fingerId] = swipeTouch;
				if (this.onPress != null)
				{
					this.onPress(swipeTouch);
				}
			}
		}
		for (int j = 0; j < this.mCurrentTouches.Length; j++)
		{
			SwipeTouch currentSwipeTouch = this.mCurrentTouches[j];
			if (currentSwipeTouch != null)
			{
				this.OnTouchedInRect(currentSwipeTouch);
			}
		}
	}

	private void OnTouchedInRect(SwipeTouch aSwipeTouch)
	{
		// A tracked finger missing from Input.touches clears every open touch and raises
		// onEditorError instead of classifying it.
		bool touchLost = true;
		Touch currentTouch = default(Touch);
		for (int i = 0; i < Input.touches.Length; i++)
		{
			Touch touch = Input.touches[i];
			if (touch.fingerId == aSwipeTouch.fingerId)
			{
				touchLost = false;
				currentTouch = touch;
				break;
			}
		}
		if (touchLost)
		{
			this.mCurrentTouches = new SwipeTouch[10];
			if (this.onEditorError != null)
			{
				this.onEditorError(aSwipeTouch);
			}
			Debug.Log("Somehow a null touch, probably because you are in the editor and your wifi is slow");
		}
		else
		{
			aSwipeTouch.position = currentTouch.position;
			if (currentTouch.phase == TouchPhase.Stationary)
			{
				if (aSwipeTouch != null)
				{
					aSwipeTouch.OnStationary(currentTouch);
				}
			}
			else if (currentTouch.phase == TouchPhase.Moved)
			{
				if (aSwipeTouch != null)
				{
					aSwipeTouch.OnMoved(currentTouch);
				}
			}
			else if ((currentTouch.phase == TouchPhase.Ended || currentTouch.phase == TouchPhase.Canceled) && this.mCurrentTouches[currentTouch.fingerId] != null)
			{
				// The last touch is recorded first so totalDistance reflects the end position.
				aSwipeTouch.OnEnded(currentTouch);
				Vector2 totalDistance = aSwipeTouch.totalDistance;
				// Under 20 px of travel counts as a tap when released inside the rect, else as a
				// release outside.
				if (totalDistance.magnitude < this.mMinimumDistanceForSwipe)
				{
					if (this.mRect.Contains(currentTouch.position))
					{
						aSwipeTouch.finalAction = SwipeTouch.ACTION_TAP;
						if (this.onTap != null)
						{
							this.onTap(aSwipeTouch);
						}
					}
					else
					{
						aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPERELEASEOUTSIDE;
						if (this.onReleaseOutside != null)
						{
							this.onReleaseOutside(aSwipeTouch);
						}
					}
					this.mCurrentTouches[currentTouch.fingerId] = null;
					return;
				}
				if (this.mRect.Contains(currentTouch.position))
				{
					// totalDistance is start minus end, so start (100,300) to end (250,310) gives
					// (-150,-10): horizontal dominates and negative x means a swipe right.
					if (Mathf.Abs(totalDistance.x) > Mathf.Abs(totalDistance.y))
					{
						if (totalDistance.x < 0f)
						{
							aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPERIGHT;
							if (this.onRightSwipe != null)
							{
								this.onRightSwipe(aSwipeTouch);
							}
						}
						else
						{
							aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPELEFT;
							if (this.onLeftSwipe != null)
							{
								this.onLeftSwipe(aSwipeTouch);
							}
						}
					}
					else if (totalDistance.y < 0f)
					{
						aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPEUP;
						if (this.onUpSwipe != null)
						{
							this.onUpSwipe(aSwipeTouch);
						}
					}
					else
					{
						aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPEDOWN;
						if (this.onDownSwipe != null)
						{
							this.onDownSwipe(aSwipeTouch);
						}
					}
				}
				else
				{
					aSwipeTouch.finalAction = SwipeTouch.ACTION_SWIPERELEASEOUTSIDE;
					if (this.onReleaseOutside != null)
					{
						this.onReleaseOutside(aSwipeTouch);
					}
				}
				// Freeing the slot stops the touch being processed on later updates.
				this.mCurrentTouches[currentTouch.fingerId] = null;
			}
		}
	}

	public bool ContainsTouch(SwipeTouch aTouch)
	{
		return this.mRect.Contains(aTouch.position);
	}
}
