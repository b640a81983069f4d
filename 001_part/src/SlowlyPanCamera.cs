using UnityEngine;

/// <summary>
/// Slowly pan camera.
/// </summary>
public class SlowlyPanCamera : MonoBehaviour {
	
	/// <summary>
	/// Set directly to true in Start, so panning begins without anyone setting panActive.
	/// </summary>
	protected bool mActive;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="SlowlyPanCamera"/> pan active.
	/// </summary>
	/// <value>
	/// <c>true</c> if pan active; otherwise, <c>false</c>.
	/// </value>
	public bool panActive{
		get {
			return mActive;
		}
		set {
			mActive = value;
			// Turning the pan on takes the current position as the new centre and restarts the
			// phases. Turning it off leaves the camera where it is.
			if(value) {
				
				originalPosition = transform.position;
				
				mXCount =0;
				mYCount=  0;
				mZCount = 0;
			}
		}
	}
	
	protected Vector3 originalPosition;
	
	
	protected float mXCount, mYCount, mZCount;
	
	// Use this for initialization
	void Start () {
		originalPosition = transform.position;
		
		mXCount=0;
		mYCount=  0;
		mZCount = 0;
		
		mActive= true;
	}
	
	// Update is called once per frame
	void Update () {
		
		//small harmonic motion
		if(mActive) {
			// Each axis moves up to 1/15 unit from the centre, and the per-frame steps differ so
			// the path does not repeat in an obvious loop.
			float xPos = Mathf.Sin(mXCount)/15;
			float yPos = Mathf.Cos( mYCount)/15;
			float zPos = Mathf.Sin( mZCount)/15;
			
			// The steps are per frame, not per second, so the speed depends on the frame rate.
			mXCount+=.011f;
			mYCount+=.012f;
			mZCount+=.005f;
			
			transform.position = new Vector3(originalPosition.x +xPos, originalPosition.y +yPos, originalPosition.z+zPos);
		}
		
		
	
	}
}
