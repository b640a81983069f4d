/*
 * Holds a player's profile, credits and owned clothing and skill video ids, and moves that data
 * between three places: a server XML node read in Constructor, Unity PlayerPrefs written by
 * SaveToCache and read back by LoadFromCache, and a Hashtable built by GetHash. Ownership lives in
 * two ArrayLists of int ids. The Owns methods query them, and a skill video can also be looked up
 * by fight command name through a fixed table. Setting credits or the fighter, and finishing
 * Constructor, raise onUpdate so listeners can refresh. The cache uses one PlayerPrefs key per
 * field, and the device ID key marks whether a saved profile exists.
 */
using UnityEngine; 
using System.Collections;

public class XArmPlayer : BaseScriptable
{
	public delegate void PlayerUpdatedDelegate(XArmPlayer aPlayer);
	/// <summary>
	/// Raised only by the credits and fighter setters and at the end of Constructor; the other
	/// setters change their fields without notifying anyone.
	/// </summary>
	public event PlayerUpdatedDelegate onUpdate;
	
	protected string xarm_player_firstname;
	protected string xarm_player_lastname;
	protected string xarm_player_email;
	protected string xarm_player_gender;
	protected string xarm_player_facebookid;
	
	protected string xarm_player_id;
	protected string xarm_player_udid;
	
	protected int xarm_player_xarmcredits;
	
	/// <summary>
	/// Both lists hold boxed int ids. Add does not check for duplicates, so the same id can appear
	/// twice without changing what the Owns methods return.
	/// </summary>
	protected ArrayList xarm_player_owned_clothing = new ArrayList();
	protected ArrayList xarm_player_owned_skillvideos = new ArrayList();
	
	protected XArmPlayersFighter players_fighter;
	
	public string firstname{get{return xarm_player_firstname;}set{xarm_player_firstname = value;}}
	public string lastname{get{return xarm_player_lastname;}set{xarm_player_lastname = value;}}
	public string email{get{return xarm_player_email;}set{xarm_player_email = value;}}
	public string gender{get{return xarm_player_gender;}set{xarm_player_gender = value;}}
	public string facebookid{get{return xarm_player_facebookid;}set{xarm_player_facebookid = value;}}
	
	public string playerid{get{return xarm_player_id;}set{xarm_player_id = value;}}
	public string udid{get{return xarm_player_udid;}set{xarm_player_udid = value;}}
	
	/// <summary>
	/// Negative values are clamped, so setting -5 stores 0. Every set raises onUpdate, even when
	/// the value has not changed.
	/// </summary>
	public int credits{get{return xarm_player_xarmcredits;}set{if(value >= 0)xarm_player_xarmcredits = value; else xarm_player_xarmcredits = 0; PlayerUpdated(); }}
	
	public XArmPlayersFighter fighter{get{return players_fighter;}set{players_fighter = value; PlayerUpdated();}}
	
	/// <summary>
	/// Replacing a whole list swaps the reference and raises no onUpdate.
	/// </summary>
	public ArrayList ownedClothing {get{return xarm_player_owned_clothing;}set{xarm_player_owned_clothing = value;}}
	public ArrayList ownedSkillVideos {get{return xarm_player_owned_skillvideos;}set{xarm_player_owned_skillvideos = value;}}
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		//get all the xarm_player_* bits and assign them manually
		XMLNode userNode = (XMLNode)aObject["userNode"];
		
		// aObject must carry an XMLNode under "userNode", or userNode is null and these reads
		// throw. Fields are assigned directly, so no onUpdate fires until the single call at the
		// end.
		xarm_player_firstname = userNode.GetValue("@xarm_player_firstname");
		xarm_player_lastname = userNode.GetValue("@xarm_player_lastname");
		xarm_player_email = userNode.GetValue("@xarm_player_email");
		xarm_player_gender = userNode.GetValue("@xarm_player_gender");
		xarm_player_facebookid = userNode.GetValue("@xarm_player_facebookid");
		xarm_player_id = userNode.GetValue("@xarm_player_id");
		// A node without a udid attribute falls back to this device's identifier.
		if(userNode.ContainsKey("@xarm_player_udid"))
			xarm_player_udid = userNode.GetValue("@xarm_player_udid");
		else
			xarm_player_udid = SystemInfo.deviceUniqueIdentifier;
			
		// When GetValue returns null, credits keep their prior value, which is 0 on a fresh
		// instance. A non-numeric value makes int.Parse throw.
		if(userNode.GetValue("@xarm_player_xarmcredits") != null)
			xarm_player_xarmcredits = int.Parse(userNode.GetValue("@xarm_player_xarmcredits"));

		XMLNodeList videosNodeList = userNode.GetNodeList("video");
		XMLNodeList clothingNodeList = userNode.GetNodeList("clothing");
			
		if(videosNodeList != null && videosNodeList != null && videosNodeList.Count > 0)
		{			
			// Each video child adds one id to whatever the list already holds, so running
			// Constructor twice on one instance duplicates the entries.
			for(int i = 0; i < videosNodeList.Count; i++)
			{
				XMLNode nextNode = (XMLNode)videosNodeList[i];
				AddPurchasedSkillVideoById(int.Parse(nextNode.GetValue("@xarm_players_to_skill_videos_video_id")));
			}
		}
		
		if(clothingNodeList != null && clothingNodeList != null && clothingNodeList.Count > 0)
		{			
			for(int i = 0; i < clothingNodeList.Count; i++)
			{
				XMLNode nextNode = (XMLNode)clothingNodeList[i];
				AddPurchasedClothingById(int.Parse(nextNode.GetValue("@xarm_players_to_clothing_clothing_id")));
			}
		}
		PlayerUpdated();
	}
	
	public void AddPurchasedClothingById(int aId)
	{
		xarm_player_owned_clothing.Add(aId);
	}
	
	public void AddPurchasedSkillVideoById(int aId)
	{
		xarm_player_owned_skillvideos.Add(aId);
	}
	
	public bool OwnsClothing(int aId)
	{
		// Id -1 counts as owned without consulting the list.
		if(aId == -1)
			return true;
		return xarm_player_owned_clothing.Contains(aId);
	}
	
	public bool OwnsSkillVideo(int aId)
	{
		return xarm_player_owned_skillvideos.Contains(aId);
	}
	
	public bool OwnsSkillVideoByCommandName(string aCommandName)
	{
		// For example, "jab" gives 11, which is then checked against the video list. An unknown
		// name gives -1 and is reported as not owned.
		int videoId = GetSkillVideoIdFromCommandName(aCommandName);
		if(videoId != -1)
			return OwnsSkillVideo(videoId);
		else
			return false;
	}
	
	public static int GetSkillVideoIdFromCommandName(string aCommandName)
	{
		// Maps twenty command names to video ids 1 through 20. Any other name returns -1,
		// including a name that differs only in letter case, because the match is exact.
		switch(aCommandName)
		{
			case "fistChokeAttempt":
				return 20;
			case "armBarChokeAttempt":
				return 19;
			case "backFist":
				return 18;
			case "palmStrike":
				return 17;
			case "collarTie":
				return 16;
			case "cross":
				return 15;
			case "footThrustKick":
				return 14;
			case "forearmSmash":
				return 13;
			case "hammerFist":
				return 12;
			case "jab":
				return 11;
			case "kneeStrike":
				return 10;
			case "knifeHand":
				return 9;
			case "hook":
				return 8;
			case "meetAndGreet":
				return 7;
			case "neckCrankChokeAttempt":
				return 6;
			case "reverseElbowSmash":
				return 5;
			case "shinStrike":
				return 4;
			case "skyScraper":
				return 3;
			case "tricepsTrapChokeAttempt":
				return 2;
			case "upperCut":
				return 1;
			default:
				return -1;
		}
	}
	
	private void PlayerUpdated()
	{
		// Skips the call when nobody has subscribed.
		if(onUpdate != null)
			onUpdate(this);
	}
	
	public static string GetFacebookIdFromCache()
	{
		// Returns the literal string "null", not a null reference, when no id has been saved.
		return PlayerPrefs.GetString("xarm_player_facebookid", "null");
	}
	
	public static XArmPlayer LoadFromCache()
	{
		Debug.Log(PlayerPrefs.GetString("xarm_version", "-1"));
		// The device ID key decides whether a cached profile exists; DestroyCache resets it.
		if(PlayerPrefs.GetString("xarm_player_udid", "-1") != "-1")
		{
			XArmPlayer player = ScriptableObject.CreateInstance<XArmPlayer>();
			player.firstname = PlayerPrefs.GetString("xarm_player_firstname");
			player.lastname = PlayerPrefs.GetString("xarm_player_lastname");
			player.email = PlayerPrefs.GetString("xarm_player_email");
			player.gender = PlayerPrefs.GetString("xarm_player_gender");
			player.facebookid = PlayerPrefs.GetString("xarm_player_facebookid");
			player.playerid = PlayerPrefs.GetString("xarm_player_id");
			// Throws if the stored credits string is missing or not an integer.
			player.credits = int.Parse(PlayerPrefs.GetString("xarm_player_xarmcredits"));
			// The cached udid is not read back; the current device identifier is used instead.
			player.udid = SystemInfo.deviceUniqueIdentifier;
			
			ArrayList clothingArray = ArrayPacker.Unpack(PlayerPrefs.GetString("xarm_player_owned_clothing", string.Empty), ",");
			ArrayList videoArray = ArrayPacker.Unpack(PlayerPrefs.GetString("xarm_player_owned_skillvideos", string.Empty), ",");
			
			// The stored ids are comma-joined strings written by SaveToCache. Each piece goes
			// through int.Parse, so a non-integer piece throws.
			for(int i = 0; i < clothingArray.Count; i++)
			{
				int aId = int.Parse((string)clothingArray[i]);
				player.AddPurchasedClothingById(aId);
			}
			
			for(int i = 0; i < videoArray.Count; i++)
			{
				int aId = int.Parse((string)videoArray[i]);				
				player.AddPurchasedSkillVideoById(aId);
			}
			
			Debug.Log("LOADED CLOTHING AND VIDEOS ->");
			Debug.Log(player.ownedClothing + ":" + PlayerPrefs.GetString("xarm_player_owned_clothing", string.Empty));
			Debug.Log(player.ownedSkillVideos + ":" + PlayerPrefs.GetString("xarm_player_owned_skillvideos", string.Empty));
			
			return player;
		}
		else
		{
			return null;
		}
	}
	
	public static bool HasCompletedTutorial()
	{
		// Writes the completed flag and returns true without reading any stored value.
		PlayerPrefs.SetString("xarm_player_completedtutorial", "true");
		return true;
	}
	
	public static void TutorialCompleted()
	{
		PlayerPrefs.SetString("xarm_player_completedtutorial", "true");
	}
	
	/// <summary>
	/// Overwrites the profile keys and the device ID with "-1", so LoadFromCache finds no profile.
	/// The facebook ID and owned lists are left in place.
	/// </summary>
	public void DestroyCache()
	{
		PlayerPrefs.SetString("xarm_player_firstname", "-1");
		PlayerPrefs.SetString("xarm_player_lastname", "-1");
		PlayerPrefs.SetString("xarm_player_email", "-1");
		PlayerPrefs.SetString("xarm_player_gender", "-1");
		PlayerPrefs.SetString("xarm_player_id", "-1");
		PlayerPrefs.SetString("xarm_player_xarmcredits", "-1");
		PlayerPrefs.SetString("xarm_player_udid", "-1");
	}
	
	public void SaveToCache()
	{
		// Writes every field, with both lists packed using "," as the separator that LoadFromCache
		// unpacks with. The version key is only logged on load.
		PlayerPrefs.SetString("xarm_version", "1.3");
		PlayerPrefs.SetString("xarm_player_firstname", xarm_player_firstname);
		PlayerPrefs.SetString("xarm_player_lastname", xarm_player_lastname);
		PlayerPrefs.SetString("xarm_player_email", xarm_player_email);
		PlayerPrefs.SetString("xarm_player_gender", xarm_player_gender);
		PlayerPrefs.SetString("xarm_player_facebookid", xarm_player_facebookid);
		PlayerPrefs.SetString("xarm_player_id", xarm_player_id);
		// Credits are stored as a string, so 250 becomes "250", and LoadFromCache parses it back
		// with int.Parse.
		PlayerPrefs.SetString("xarm_player_xarmcredits", xarm_player_xarmcredits + string.Empty);
		PlayerPrefs.SetString("xarm_player_owned_clothing", ArrayPacker.Pack(xarm_player_owned_clothing, ","));
		PlayerPrefs.SetString("xarm_player_owned_skillvideos", ArrayPacker.Pack(xarm_player_owned_skillvideos, ","));
		PlayerPrefs.SetString("xarm_player_udid", xarm_player_udid);
		
		Debug.Log("SAVED CLOTHING AND VIDEOS ->");
		Debug.Log(PlayerPrefs.GetString("xarm_player_owned_clothing", string.Empty));
		Debug.Log(PlayerPrefs.GetString("xarm_player_owned_skillvideos", string.Empty));	
	}
	
	public Hashtable GetHash()
	{
		Hashtable hash = new Hashtable();
		
		hash.Add("xarm_player_firstname",xarm_player_firstname);
		hash.Add("xarm_player_lastname",xarm_player_lastname);
		hash.Add("xarm_player_email",xarm_player_email);
		hash.Add("xarm_player_gender",xarm_player_gender);
		hash.Add("xarm_player_facebookid",xarm_player_facebookid);
		// Sent as a fixed value rather than taken from a field.
		hash.Add("xarm_player_facebookusername","iPhone");
		hash.Add("xarm_player_id",xarm_player_id);
		hash.Add("xarm_player_udid",xarm_player_udid);
		hash.Add("xarm_player_xarmcredits",xarm_player_xarmcredits);
		// The lists go in as ArrayList objects, not as the packed strings SaveToCache writes.
		hash.Add("xarm_player_owned_clothing",xarm_player_owned_clothing);
		hash.Add("xarm_player_owned_skillvideos",xarm_player_owned_skillvideos);
		
		return hash;
	}
}
