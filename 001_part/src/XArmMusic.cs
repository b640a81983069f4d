/*
 * Keeps one persistent music player: Start records the instance and keeps it across scene loads.
 * Static methods pass track changes, play, stop and volume on to that instance and do nothing when
 * there is none.
 */
using UnityEngine;

public class XArmMusic : MonoBehaviour {

	public const int TRACK_THEME2 = 0; 
	public const int TRACK_THEME4 = 1; 
	public const int TRACK_THEME5 = 2; 
	
	public AudioClip[] tracks;

	protected static XArmMusic mInstance;

	protected int mCurrentTrack = -1;

	void Start () {
		mInstance = this;
		DontDestroyOnLoad(this);
	}

	
	protected void ChangeTrack(int newTrack){
		audio.clip = tracks[newTrack];
		audio.Play();
	}
	
	protected void Play(){
		audio.Play();
	}
	
	protected void Stop(){
		audio.Stop();
	}

	//Static Methods:
			
	public static void CHANGETRACK(int newTrack) {
		if(mInstance == null){
			Debug.Log("No Music Instance");
			return;
		}
		// Asking for the track already chosen does nothing. mCurrentTrack starts at -1, so the
		// first request always switches.
		if (newTrack == mInstance.mCurrentTrack) return;
		mInstance.mCurrentTrack = newTrack;
				
		if (mInstance){
			mInstance.ChangeTrack(newTrack);
		}
	}
	
	public static void PLAYMUSIC() {
		if (mInstance){
			mInstance.Play();
		}
	}
	
	public static void STOPMUSIC() {
		if (mInstance){
			mInstance.Stop();
		}
	}
		
	public static float VOLUME { 
		set {
			if (mInstance != null)
				mInstance.GetComponent<AudioSource>().volume = value;
		}
		get {
			// With no instance, volume reads as 1.
			if (mInstance != null)
				return mInstance.GetComponent<AudioSource>().volume;
			else
				return 1;
		}
	}
	
}
