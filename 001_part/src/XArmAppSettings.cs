/*
 * Static app-wide settings: sound volumes stored in PlayerPrefs, popup and hint text, and
 * PlayerPrefs keys that record which popups have been shown. GET_TIP builds a shuffled list of
 * tips on its first call and then cycles through it in that order for the rest of the session.
 * POPUP_HASSHOWNPOPUP_MARKASSHOWN reads a popup's shown flag and sets it in a single call. The
 * volume fields change audio only through SOUND_VOLUMELEVEL; LOADAPPSETTINGS and SAVEAPPSETTINGS
 * only move the two stored volumes between the fields and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class XArmAppSettings
{
	/// <summary>
	/// Plain values filled by LOADAPPSETTINGS and stored by SAVEAPPSETTINGS; assigning them does
	/// not change any playing sound.
	/// </summary>
	public static float SOUND_MUSICVOLUME = 1.0f;
	public static float SOUND_VOLUME = 1.0f;
	protected static float mSoundVolumeLevel = 1.0f;
	/// <summary>
	/// The setter also sets AudioListener.volume, the global listener volume. This level is not
	/// part of load or save.
	/// </summary>
	public static float SOUND_VOLUMELEVEL
	{
		get{return mSoundVolumeLevel;}
		set{ mSoundVolumeLevel = value;
			 AudioListener.volume = mSoundVolumeLevel;
			}
	}
	
	public const string POPUPMESSAGE_MANAGE = "Get the lowdown on your fighter here.\nScope your stats and make sure you're\nboosted and trained for the next fight";
	public const string POPUPMESSAGE_BOOST = " Purchase boosts to get a quick\nstats pick-up before a fight!";
	public const string POPUPMESSAGE_CUSTOMIZE = "A top-notch fighter needs a\nkiller look.  Upgrade your\nclothing and appearance here";
	public const string POPUPMESSAGE_SKILLUPGRADE = "You can't be a top fighter without\nknowing all the techniques.\nUse your fight winnings to\npurchase new moves";
	public const string POPUPMESSAGE_STATUPGRADE = "Watch real fight videos to study the\nsport and earn stat upgrades.\nPick the winner for an\neven bigger boost.";
	public const string POPUPMESSAGE_CHOOSEOPPONENT = "Make sure you read your opponent's stats\nbefore you take him on.  Tough fighters\nhit harder, but earn you more X-Credits.";
	public const string POPUPMESSAGE_RESULTS = "Congratulations, You survived the fight!\nEarn X-Credits for every win. Use X-Credits\nfor boost and skill upgrades. Gain experience\nXP with every fight. The more XP you earn,\nthe tougher you become.";
	public const string POPUPMESSAGE_PURCHASEFIGHTER = "To get your career started,\nPurchase a fighter!\nEach fighter has his own \nstrengths and weaknesses.";
	
	/// <summary>
	/// These strings are PlayerPrefs keys meant for POPUP_HASSHOWNPOPUP_MARKASSHOWN.
	/// </summary>
	public static string POPUP_MANAGE = "PlayerSettings_Popup_Manage";
	public static string POPUP_BOOST = "PlayerSettings_Popup_Boost";
	public static string POPUP_PURCHASEFIGHTER = "PlayerSettings_Popup_PurchaseFighter";
	public static string POPUP_CUSTOMIZE = "PlayerSettings_Popup_Customize";
	public static string POPUP_SKILLUPGRADE = "PlayerSettings_Popup_SkillUpgrade";
	public static string POPUP_STATUPGRADE = "PlayerSettings_Popup_StatUpgrade";
	public static string POPUP_SELECTOPPONENT = "PlayerSettings_Popup_SelectOpponent";
	public static string POPUP_GAMESTART = "PlayerSettings_Popup_GameStart";
	public static string POPUP_RESULTS = "PlayerSettings_Popup_Results";
	
	public const string TIP_VARYATTACKS = "Hint: Vary your attacks\nwith some kicks to\navoid getting triceps trapped!";
	public const string TIP_BLOCK1 = "Hint: Block when you are tired\nto get a second wind.\nBlocking recharges your stamina!";
	public const string TIP_BLOCK2 = "Hint: Don't block too long or you'll get pinned!";
	public const string TIP_PIN1 = "Hint: Pin your opponent when\ntheir health or stamina is low!";
	public const string TIP_GETOUTOF = "Hint: Get out of grapples\nfast to avoid taking damage!";
	public const string TIP_BLOCK3 = "Hint: Block or dodge to avoid getting hit!";
	public const string TIP_TRICEPSTRAP = "Hint: Throw a triceps trap when your\nopponent is punching frequently!";
	public const string TIP_BEATUP = "Hint: If you are getting beat up,\ntry grappling to even the match!";
	public const string TIP_LEVEL = "Hint: Check your opponent's\nlevel before taking on a challenge.\nDon't get out matched!";
	public const string TIP_COMBO1 = "Hint: Try upper cutting right\nafter a jab for an impressive combo.";
	public const string TIP_COMBO2 = "Hint: Try shin striking right\nafter a jab for a devastating combo.";
	public const string TIP_COMBO3 = "Hint: Try linking moves together\nto form huge combos.";
	
	protected static ArrayList TIPSARRAY;
	/// <summary>
	/// Starts at -1 so that the first GET_TIP call moves to index 0.
	/// </summary>
	protected static int LASTTIP = -1;
	
	/// <summary>
	/// Ignores both arguments and answers at random. Range(0,100) yields 0–99, and only 51–99
	/// return 1, so about 49% of comparisons return 1.
	/// </summary>
	public class NumericComparer : System.Collections.IComparer  
	{
    	public int Compare(object x, object y)  
    	{
			if(UnityEngine.Random.Range(0,100) > 50)
				return 1;
			else
				return -1;
		}
	}
	
	public static string GET_TIP()
	{
		if(TIPSARRAY == null){
			TIPSARRAY = new ArrayList();
			
			TIPSARRAY.Add(TIP_VARYATTACKS);
			TIPSARRAY.Add(TIP_BLOCK1);
			TIPSARRAY.Add(TIP_BLOCK2);
			TIPSARRAY.Add(TIP_PIN1);
			TIPSARRAY.Add(TIP_GETOUTOF);
			TIPSARRAY.Add(TIP_BLOCK3);
			TIPSARRAY.Add(TIP_TRICEPSTRAP);
			TIPSARRAY.Add(TIP_BEATUP);
			TIPSARRAY.Add(TIP_LEVEL);
			TIPSARRAY.Add(TIP_COMBO1);
			TIPSARRAY.Add(TIP_COMBO2);
			TIPSARRAY.Add(TIP_COMBO3);
			
			// The random comparer fixes a shuffled order once; later calls reuse that order.
			TIPSARRAY.Sort( new NumericComparer() );
		}
		
		LASTTIP ++;
		
		// Wraps around: with 12 tips, the call after index 11 sets LASTTIP to 12, which resets it
		// to 0.
		if(LASTTIP == TIPSARRAY.Count)
			LASTTIP = 0;
		
		return (string) TIPSARRAY[LASTTIP];
	}
	
	
	public static void LOADAPPSETTINGS()
	{
		// Defaults to 1.0 when nothing has been saved yet.
		SOUND_MUSICVOLUME = PlayerPrefs.GetFloat("PlayerSettings_MusicVolume", 1.0f);
		SOUND_VOLUME = PlayerPrefs.GetFloat("PlayerSettings_Volume", 1.0f);
	}
	
	public static void SAVEAPPSETTINGS()
	{
		PlayerPrefs.SetFloat("PlayerSettings_MusicVolume", SOUND_MUSICVOLUME);
		PlayerPrefs.SetFloat("PlayerSettings_Volume", SOUND_VOLUME);
	}
	
	public static bool POPUP_HASSHOWNPOPUP_MARKASSHOWN(string aPopup)
	{
		// The first call for a key returns false and marks it; every later call returns true.
		if(PlayerPrefs.GetInt(aPopup, 0) == 0)
		{
			PlayerPrefs.SetInt(aPopup,1);
			return false;
		}else
			return true;
	}
}
