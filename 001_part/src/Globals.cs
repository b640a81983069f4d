 /*
  * Holds the game's shared static state and helpers: server endpoint and store constants, reward
  * values that XARMAPI_SETGLOBALSFROMXML can overwrite, and the current player, opponent, their
  * fighters and the match info. The XML loaders parse a server reply into new XArmPlayer or
  * XArmPlayersFighter objects and store them in the protected fields. The matching properties
  * return those fields, or build and keep a hard-coded default on first read when a field is
  * empty. Reading XARM_MATCHINFO pulls in both fighters, and each fighter pulls in its player, so
  * one read can create all five defaults. Load the user before the fighter, since the fighter
  * loader links to whatever XARM_PLAYER returns at that moment; the rest wraps scene changes, UI
  * button animations, and Flurry and Tapjoy calls on Android.
  */
 using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Globals
{
    public const string XARMAPI_ASSETS_VERSION = "1.3";
	/// <summary>
	/// Reward values are static rather than const so XARMAPI_SETGLOBALSFROMXML can overwrite them
	/// from server data; the numbers here hold until that runs.
	/// </summary>
	public static int XARMAPI_CREDITSEARNEDPERMATCH = 200;
	public static int XARMAPI_CREDITSEARNEDPERLEVELUP = 250;
	public static int XARMAPI_XPEARNEDPERMATCH = 50;
	public static int XARMAPI_XPEARNEDPERWIN = 100;
	public static int XARMAPI_XPEARNEDPERLOSE = 0;
	
	public const int XARMAPI_PLAYERSFIGHTER_REFUND = 675;

	public const string XARMAPI_SERVER = "http://fightgame.example/";

	/// <summary>
	/// The endpoint constants below are concatenated onto this prefix at compile time, so changing
	/// it moves every request path at once; being const, the values are also copied into any code
	/// compiled against them.
	/// </summary>
	public const string XARMAPI_LOCATION = "http://fightgame.example/admin/project/xarmrequests/";
	public const string XARMAPI_IMAGESLOCATION = "http://fightgame.example/admin/project/uploads/";
	public const string XARMAPI_VIDEOSLOCATION = "http://fightgame.example/admin/project/videos/";
	
	public const string XARMAPI_USER_CREATEORUPDATEPLAYER = XARMAPI_LOCATION + "xarmapi_user_CreateOrUpdatePlayer_DeviceId.php";
    public const string XARMAPI_USER_LOADPLAYERSFIGHTER = XARMAPI_LOCATION + "xarmapi_user_LoadPlayersFighter.php";
	public const string XARMAPI_USER_SAVENAME = XARMAPI_LOCATION + "xarmapi_user_SaveName.php";
    public const string XARMAPI_USER_SYNCPLAYERSFIGHTER = XARMAPI_LOCATION + "xarmapi_user_SyncPlayersFighter.php";
	public const string XARMAPI_USER_ADDBOUT = XARMAPI_LOCATION + "xarmapi_request_AddBout.php";
    public const string XARMAPI_USER_SYNCPLAYER = XARMAPI_LOCATION + "xarmapi_user_SyncPlayer.php";
	public const string XARMAPI_USER_PURCHASEPLAYERSFIGHTER = XARMAPI_LOCATION + "xarmapi_user_PurchasePlayersFighter.php";
    public const string XARMAPI_USER_SELLPLAYERSFIGHTER = XARMAPI_LOCATION + "xarmapi_user_SellPlayersFighter.php";
    public const string XARMAPI_USER_REFRESHPLAYER = XARMAPI_LOCATION + "xarmapi_user_RefreshPlayer.php";
    public const string XARMAPI_USER_SELLPLAYERSFIGHTERANDPURCHASENEWONE = XARMAPI_LOCATION + "xarmapi_user_SellPlayersFighterAndPurchaseNewOne.php";
	

    public const string XARMAPI_REQUEST_LOADBASEFIGHTERS = XARMAPI_LOCATION + "xarmapi_request_LoadBaseFighters.php";
    public const string XARMAPI_REQUEST_LOADSKILLUPGRADEVIDEOS = XARMAPI_LOCATION + "xarmapi_request_LoadSkillUpgradeVideos.php";
    public const string XARMAPI_REQUEST_LOADSTATUPGRADEVIDEOS = XARMAPI_LOCATION + "xarmapi_request_LoadStatUpgradeVideos.php";
    public const string XARMAPI_REQUEST_LOADOPPONENTS = XARMAPI_LOCATION + "xarmapi_request_LoadOpponents.php";
    public const string XARMAPI_REQUEST_LOADBOOSTS = XARMAPI_LOCATION + "xarmapi_request_LoadBoosts.php";
    public const string XARMAPI_REQUEST_LOADCLOTHING = XARMAPI_LOCATION + "xarmapi_request_LoadClothing.php";
	public const string XARMAPI_REQUEST_LOADSTORE = XARMAPI_LOCATION + "xarmapi_request_LoadStore.php";
	

	public const string XARMAPI_PURCHASE_PURCHASESKILLVIDEO = XARMAPI_LOCATION + "xarmapi_purchase_PurchaseSkillVideo.php";
	public const string XARMAPI_PURCHASE_PURCHASESTATVIDEO = XARMAPI_LOCATION + "xarmapi_purchase_PurchaseStatsVideo.php";
	public const string XARMAPI_PURCHASE_PURCHASEBOOSTS = XARMAPI_LOCATION + "xarmapi_purchase_PurchaseBoosts.php";
	public const string XARMAPI_PURCHASE_PURCHASECLOTHING = XARMAPI_LOCATION + "xarmapi_purchase_PurchaseClothing.php";
	public const string XARMAPI_PURCHASE_XARMCREDITS = XARMAPI_LOCATION + "xarmapi_purchase_PurchaseXarmCredits.php";
	
	public const string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";

	public const string STOREKIT_1000 = "com.xarm.xarm.xCredits1000";
	public const string STOREKIT_3000 = "com.xarm.xarm.xCredits3000";
	public const string STOREKIT_5000 = "com.xarm.xarm.xCredits5000";
	public const string STOREKIT_5500 = "com.xam.xarm.xCredits5500";
	public const string STOREKIT_12000 = "com.xarm.xarm.xCredits12000";
	
	public static bool STOREKIT_CANMAKEPAYMENTS = false;

    public const string INAPPBILLING_APPID = "YOUR_INAPPBILLING_PUBLIC_KEY";

    public const string INAPPBILLING_1000 = "com.iap.xarm.xcredits1000";
    public const string INAPPBILLING_5500 = "com.iap.xarm.xcredits5500";
    public const string INAPPBILLING_12000 = "com.iap.xarm.xcredits12000";


	public const string FLURRY_APPID_IOS = "YOUR_FLURRY_APP_ID_IOS";
	public const string FLURRY_APPID_ANDROID = "YOUR_FLURRY_APP_ID_ANDROID";

	public const string TAPJOY_XCREDITS_IOS_CURRENCYID = "YOUR_TAPJOY_XCREDITS_IOS_CURRENCY_ID";
	public const string TAPJOY_NONREWARDED_IOS_CURRENCYID = "YOUR_TAPJOY_NONREWARDED_IOS_CURRENCY_ID";
	
	public const string TAPJOY_APPID_IOS = TAPJOY_XCREDITS_IOS_CURRENCYID;
	public const string TAPJOY_SECRET_IOS = "YOUR_TAPJOY_SECRET_IOS";
	
	public const string TAPJOY_APPID_ANDROID = "YOUR_TAPJOY_APP_ID_ANDROID";
	public const string TAPJOY_SECRET_ANDROID = "YOUR_TAPJOY_SECRET_ANDROID";
	
	public const string TAPJOY_ACTION_CREATEFIGHTER = "YOUR_TAPJOY_ACTION_ID_CREATEFIGHTER";
	public const string TAPJOY_ACTION_FINISHFIGHT = "YOUR_TAPJOY_ACTION_ID_FINISHFIGHT";

    public const string GAMEPLAYMODE_ONLINE = "online";
    public const string GAMEPLAYMODE_OFFLINE = "offline";
    /// <summary>
    /// Holds one of the two mode constants above and starts as online.
    /// </summary>
    public static string GAMEPLAYMODE = GAMEPLAYMODE_ONLINE;
    public static bool BILLINGSUPPORTED = false;

	public static List<GameCenterLeaderboard> GAMECENTER_LEADERBOARDS;
	public static List<GameCenterAchievementMetadata> GAMECENTER_ACHIEVEMENTMETADATA;
	
	/// <summary>
	/// Backing fields for the lazy properties below; a null here means the next property read
	/// builds a default object, and assigning null through a setter has the same effect.
	/// </summary>
	protected static XArmMatchInfo mXARM_MATCHINFO;
    protected static XArmPlayer mXARM_PLAYER;
    protected static XArmPlayer mXARM_OPPONENTPLAYER;
    protected static XArmPlayersFighter mXARM_PLAYERSFIGHTER;
    protected static XArmPlayersFighter mXARM_OPPONENTFIGHTER;
	
	/// <summary>
	/// These initializers run once during the class's static initialization, so both hold the scene
	/// name current at that moment, not at each later read.
	/// </summary>
	public static string NEXTLEVEL = Application.loadedLevelName;
	public static string LASTLEVEL = Application.loadedLevelName;
	public static int QUICKFIGHT_LEVEL = 1;

    /// <summary>
    /// Replaces the local player with a new object built from the reply; the old object is dropped,
    /// not updated, so a fighter whose player field pointed at it keeps the old one.
    /// </summary>
    public static void XARMAPI_CREATEUSERFROMXML(string aXmlString)
    {
        XMLParser aXmlParser = new XMLParser();
        XMLNode aXmlNode = aXmlParser.Parse(aXmlString);

        // All three CREATE loaders read the same node path, so each expects its record at the same
        // place in the reply.
        XMLNode xmlUserNode = aXmlNode.GetNode("hub>0>schema>0>field>0");

        mXARM_PLAYER = ScriptableObject.CreateInstance<XArmPlayer>();
        mXARM_PLAYER.Constructor(new Hashtable(){{"userNode",xmlUserNode}});
    }

	/// <summary>
	/// Same steps as XARMAPI_CREATEUSERFROMXML but for the opponent slot; XARM_OPPONENTFIGHTER is
	/// not relinked, so its player field keeps the earlier opponent object.
	/// </summary>
	public static void XARMAPI_CREATEOPPONENTPLAYERFROMXML(string aXmlString)
	{
	    XMLParser aXmlParser = new XMLParser();
	    XMLNode aXmlNode = aXmlParser.Parse(aXmlString);

	    XMLNode xmlUserNode = aXmlNode.GetNode("hub>0>schema>0>field>0");

	    mXARM_OPPONENTPLAYER = ScriptableObject.CreateInstance<XArmPlayer>();
	    mXARM_OPPONENTPLAYER.Constructor(new Hashtable(){{"userNode",xmlUserNode}});
	}

    public static void XARMAPI_CREATEPLAYERFIGHTERFROMXML(string aXmlString)
    {

        XMLParser aXmlParser = new XMLParser();
        XMLNode aXmlNode = aXmlParser.Parse(aXmlString);

        XMLNode xmlPlayerFighter = aXmlNode.GetNode("hub>0>schema>0>field>0");

        mXARM_PLAYERSFIGHTER = ScriptableObject.CreateInstance<XArmPlayersFighter>();
        mXARM_PLAYERSFIGHTER.Constructor(new Hashtable(){{"playerNode",xmlPlayerFighter}});

        // Reading XARM_PLAYER (not the field) builds the default player if none was loaded; the
        // next line dereferences mXARM_PLAYER directly and would throw a NullReferenceException
        // without this read, and without a prior user load the fighter gets the built-in Quick
        // Fighter player.
        mXARM_PLAYERSFIGHTER.player = XARM_PLAYER;
        // XARM_PLAYERSFIGHTER returns the fighter just created, since the field is now set, so the
        // back link points at the new object.
        mXARM_PLAYER.fighter = XARM_PLAYERSFIGHTER;

    }

	public static void XARMAPI_SETGLOBALSFROMXML( string aXmlString )
	{
		XMLParser aXmlParser = new XMLParser();
        XMLNode aXmlNode = aXmlParser.Parse(aXmlString);
		
		XMLNode xmlGlobalsNode = aXmlNode.GetNode("hub>0");
		
		// int.Parse throws on text that is not a plain integer; the assignments run in order, so a
		// failure partway leaves earlier values updated. Example: a bad xpearnedperwin leaves both
		// credit values new and all three XP values old.
		XARMAPI_CREDITSEARNEDPERLEVELUP = int.Parse(xmlGlobalsNode.GetValue("@creditsearnedperlevelup"));
		XARMAPI_CREDITSEARNEDPERMATCH = int.Parse(xmlGlobalsNode.GetValue("@creditsearnedpermatch"));
		XARMAPI_XPEARNEDPERWIN = int.Parse(xmlGlobalsNode.GetValue("@xpearnedperwin"));
		XARMAPI_XPEARNEDPERLOSE = int.Parse(xmlGlobalsNode.GetValue("@xpearnedperlose"));
		XARMAPI_XPEARNEDPERMATCH = int.Parse(xmlGlobalsNode.GetValue("@xpearnedpermatch"));
	}
	
	/// <summary>
	/// Ignores aHighScore and only writes a log line.
	/// </summary>
	public static void GAMECENTER_SAVEHIGHSCORE( int aHighScore )
	{
		Debug.Log("No Gamecenter Availible On Android");
	}
	
	/// <summary>
	/// Forwards straight to the Android Flurry plugin; the two logging methods differ only in
	/// whether a parameter dictionary is attached.
	/// </summary>
	public static void FLURRY_LOGFLURRYCALL( string aFlurryCall )
	{
		FlurryAndroid.logEvent (aFlurryCall, false);
	}
	public static void FLURRY_LOGCALLWITHPARAMS(string aFlurryCall, Dictionary<string,string> aDictionary )
	{

		FlurryAndroid.logEvent (aFlurryCall, aDictionary, false);
	}
	
	/// <summary>
	/// Lazily builds a sample match on first read, with XARM_PLAYERSFIGHTER on the left and
	/// XARM_OPPONENTFIGHTER on the right, both read through their properties so their defaults are
	/// created if needed.
	/// </summary>
	public static XArmMatchInfo XARM_MATCHINFO
    {
		get 
		{
        	// The == null check uses UnityEngine.Object's operator, so a destroyed instance also
        	// counts as missing and is rebuilt.
        	if (mXARM_MATCHINFO == null)
        	{
				mXARM_MATCHINFO = ScriptableObject.CreateInstance<XArmMatchInfo>();
            	mXARM_MATCHINFO.Constructor(new Hashtable(){{"leftFighter",XARM_PLAYERSFIGHTER},{"rightFighter",XARM_OPPONENTFIGHTER},{"decision","Decision"}});
        	
				// Three rounds, numbered 0 to 2, get preset tallies added to whatever
				// CreateNewRound starts them with: left landed gains 10 + 30 + 6 = 46, left missed
				// 4 + 4 + 10 = 18, right missed 2 each for 6.
				XArmRound aFirstRound = mXARM_MATCHINFO.CreateNewRound(0);
				aFirstRound.leftLandedAttacks += 10;
				aFirstRound.leftMissedAttacks += 4;
				aFirstRound.rightLandedAttacks = aFirstRound.rightLandedAttacks;
				aFirstRound.rightMissedAttacks += 2;
				aFirstRound.leftPinSuccess = aFirstRound.leftPinSuccess;
				
				XArmRound aSecondRound = mXARM_MATCHINFO.CreateNewRound(1);
				aSecondRound.leftLandedAttacks += 30;
				aSecondRound.leftMissedAttacks += 4;
				aSecondRound.rightLandedAttacks = aSecondRound.rightLandedAttacks;
				aSecondRound.rightMissedAttacks += 2;
				aSecondRound.leftPinSuccess = aSecondRound.leftPinSuccess;
				
				XArmRound aThirdRound = mXARM_MATCHINFO.CreateNewRound(2);
				aThirdRound.leftLandedAttacks += 6;
				aThirdRound.leftMissedAttacks += 10;
				aThirdRound.rightLandedAttacks = aThirdRound.rightLandedAttacks;
				aThirdRound.rightMissedAttacks += 2;
				aThirdRound.leftPinSuccess = aThirdRound.leftPinSuccess;
        	}

			return mXARM_MATCHINFO;
		}         
		set
		{
			mXARM_MATCHINFO = value;
		}
    }
		
	//Tapjoy
	
	public static void TAPJOY_SETACTION( string aAction )
	{
		// Reports a completed Tapjoy action by its id string, such as TAPJOY_ACTION_FINISHFIGHT.
		TapjoyAndroid.actionComplete(aAction);
	}

    /// <summary>
    /// Stores the billing-availability result in BILLINGSUPPORTED, which stays false until this is
    /// called.
    /// </summary>
    public static void IAB_BILLINGSUPOPORTED( bool aSupported )
    {
    	BILLINGSUPPORTED = aSupported;
    }

	public static void TAPJOY_SHOWFEATUREDAPP()
	{
		TapjoyAndroid.showFeaturedApp();
	}
	
	public static void TAPJOY_CREATEBANNER( int x, int y )
	{
		
	}
	
	public static void TAPJOY_DESTROYBANNER()
	{
		
	}
	
	public static void TAPJOY_REFRESHBANNER()
	{
		
	}
	
	/// <summary>
	/// Goes through the XArmLoadNextWorld scene rather than straight to aNextLevel, parking the
	/// target in NEXTLEVEL. Example: with NEXTLEVEL at Menu, LOADLEVEL(Fight) leaves LASTLEVEL Menu
	/// and NEXTLEVEL Fight.
	/// </summary>
	public static void LOADLEVEL(string aNextLevel)
	{
		// The shift must come before the overwrite, or LASTLEVEL would receive the new target
		// instead of the previous one.
		LASTLEVEL = NEXTLEVEL;
		NEXTLEVEL = aNextLevel;
		Application.LoadLevel("XArmLoadNextWorld");
	}
	
	/// <summary>
	/// Unlike LOADLEVEL, this jumps straight to the login scene and leaves LASTLEVEL and NEXTLEVEL
	/// unchanged.
	/// </summary>
	public static void ERROR_NOWWW()
	{
		Application.LoadLevel("XArmLoginUDIDWorld");
	}
	
	public static string GETRANDOMLEVELNAME()
	{
		ArrayList aLevels = new ArrayList();
		aLevels.Add("XArmGameplayWorld_Diner");
		aLevels.Add("XArmGameplayWorld_Factory");
		aLevels.Add("XArmGameplayWorld_Bar");
		aLevels.Add("XArmGameplayWorld_Rooftop");
		
		// The int overload of Random.Range excludes its upper bound, so the index runs 0 to Count
		// - 1 and each of the four scenes is equally likely.
		return (string)aLevels[Random.Range(0,aLevels.Count)];
	}

	/// <summary>
	/// Enables touch and plays a 0.5 second grow-in from zero to unit scale; the press effect is
	/// attached with +=, so running any setup helper twice on one button makes each press run
	/// BUTTON_ONPRESS twice.
	/// </summary>
	public static void BUTTON_SETTOUCHANIMATIONSANDANIMATE( UIButton aButton, string aSound )
	{
		aButton.touchEnabled = true;
		aButton.onTouchDown += BUTTON_ONPRESS;
		// If no clip exists at Audio/aSound under a Resources folder, Resources.Load returns null
		// and the button gets no down sound; an asset of another type makes the cast throw.
		aButton.touchDownSound = (AudioClip) Resources.Load("Audio/"+aSound);
		aButton.scaleFromTo( 0.5f, new Vector3(0f,0f,0f), new Vector3(1f,1f,1f), Easing.Sinusoidal.easeOut );
	}

	/// <summary>
	/// Same as the string overload but with the general_btn_down clip.
	/// </summary>
	public static void BUTTON_SETTOUCHANIMATIONSANDANIMATE( UIButton aButton )
	{
		aButton.touchEnabled = true;
		aButton.onTouchDown += BUTTON_ONPRESS;
		aButton.touchDownSound = (AudioClip) Resources.Load ("Audio/general_btn_down");
		aButton.scaleFromTo( 0.5f, new Vector3(0f,0f,0f), new Vector3(1f,1f,1f), Easing.Sinusoidal.easeOut );

	}

	/// <summary>
	/// Attaches the press effect without enabling touch or animating in; aSounds false leaves any
	/// sound already on the button in place.
	/// </summary>
	public static void BUTTON_SETTOUCHANIMATIONS( UIButton aButton, bool aSounds )
	{
		aButton.onTouchDown += BUTTON_ONPRESS;

        if (aSounds)
        {
            aButton.touchDownSound = (AudioClip)Resources.Load("Audio/general_btn_down");
        }
	}
    /// <summary>
    /// Equivalent to the bool overload with aSounds true.
    /// </summary>
    public static void BUTTON_SETTOUCHANIMATIONS(UIButton aButton)
    {
        aButton.onTouchDown += BUTTON_ONPRESS;

        aButton.touchDownSound = (AudioClip)Resources.Load("Audio/general_btn_down");
    }
	/// <summary>
	/// Unlike the other animate overloads, this does not set touchEnabled and grows the button to
	/// its current scale instead of to 1.
	/// </summary>
	public static void BUTTON_SETTOUCHANIMATIONSANDANIMATE( UIButton aButton, bool aSounds )
	{
		aButton.onTouchDown += BUTTON_ONPRESS;

        if (aSounds)
        {
            aButton.touchDownSound = (AudioClip)Resources.Load("Audio/general_btn_down");;
        }
		// localScale is read as an argument, before scaleFromTo starts from zero, so the target is
		// the button's prior scale; a button already at zero scale would stay at zero.
		aButton.scaleFromTo( 0.5f, new Vector3(0f,0f,0f), new Vector3(aButton.localScale.x,aButton.localScale.y,aButton.localScale.z), Easing.Sinusoidal.easeOut );
	}
	
	/// <summary>
	/// Disables touch, clears both sounds and shrinks to zero over 0.5 seconds; BUTTON_ONPRESS
	/// stays subscribed, so a later setup call adds a second handler.
	/// </summary>
	public static void BUTTON_ANIMATEREMOVE( UIButton aButton )
	{
		aButton.touchEnabled = false;
		aButton.touchDownSound = null;
		aButton.touchUpSound = null;
		aButton.scaleFromTo( 0.5f, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f), Easing.Sinusoidal.easeOut );
	}
	
	protected static void BUTTON_ONPRESS(UIButton sender)
	{
        // Shrinks x and y to 0.9 over 0.2 seconds while z stays 1; autoreverse plays it back to
        // the fixed from value 1, 1, 1.
        UIAnimation aScaleAnimation = sender.scaleFromTo(0.2F, new Vector3(1F, 1F, 1F), new Vector3(.9F, .9F, 1F), Easing.Sinusoidal.easeInOut);
		aScaleAnimation.autoreverse = true;
	}

	/// <summary>
	/// Falls back to a built-in local player with 1000 credits and skill videos 1 through 20 when
	/// none has been loaded; the fallback is built once and kept.
	/// </summary>
	public static XArmPlayer XARM_PLAYER
	{
		get
		{
			if (mXARM_PLAYER == null)
			{
				mXARM_PLAYER = ScriptableObject.CreateInstance<XArmPlayer>();
				mXARM_PLAYER.credits = 1000;
				mXARM_PLAYER.firstname = "Quick";
				mXARM_PLAYER.lastname = "Fighter";
				mXARM_PLAYER.gender = "Male"; 
				mXARM_PLAYER.playerid = "45619";
				mXARM_PLAYER.facebookid = "100000000000001";
				mXARM_PLAYER.udid = "000000000000001";

				mXARM_PLAYER.AddPurchasedSkillVideoById(1);
				mXARM_PLAYER.AddPurchasedSkillVideoById(2);
				mXARM_PLAYER.AddPurchasedSkillVideoById(3);
				mXARM_PLAYER.AddPurchasedSkillVideoById(4);
				mXARM_PLAYER.AddPurchasedSkillVideoById(5);
				mXARM_PLAYER.AddPurchasedSkillVideoById(6);
				mXARM_PLAYER.AddPurchasedSkillVideoById(7);
				mXARM_PLAYER.AddPurchasedSkillVideoById(8);
				mXARM_PLAYER.AddPurchasedSkillVideoById(9);
				mXARM_PLAYER.AddPurchasedSkillVideoById(10);
				mXARM_PLAYER.AddPurchasedSkillVideoById(11);
				mXARM_PLAYER.AddPurchasedSkillVideoById(12);
				mXARM_PLAYER.AddPurchasedSkillVideoById(13);
				mXARM_PLAYER.AddPurchasedSkillVideoById(14);
				mXARM_PLAYER.AddPurchasedSkillVideoById(15);
				mXARM_PLAYER.AddPurchasedSkillVideoById(16);
				mXARM_PLAYER.AddPurchasedSkillVideoById(17);
				mXARM_PLAYER.AddPurchasedSkillVideoById(18);
				mXARM_PLAYER.AddPurchasedSkillVideoById(19);
				mXARM_PLAYER.AddPurchasedSkillVideoById(20);
			}
			return mXARM_PLAYER;
		} 
		set 
		{
			mXARM_PLAYER = value;
		}
	}
	
	/// <summary>
	/// The default opponent matches the default player's pattern with 500 credits and playerid 15,
	/// but sets no facebookid or udid.
	/// </summary>
	public static XArmPlayer XARM_OPPONENTPLAYER
	{
		get
		{
			if (mXARM_OPPONENTPLAYER == null)
			{
				mXARM_OPPONENTPLAYER = ScriptableObject.CreateInstance<XArmPlayer>();

				mXARM_OPPONENTPLAYER.credits = 500;
				mXARM_OPPONENTPLAYER.firstname = "Some";
				mXARM_OPPONENTPLAYER.lastname = "Bro";
				mXARM_OPPONENTPLAYER.gender = "Male"; 
				mXARM_OPPONENTPLAYER.playerid = "15";

				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(1);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(2);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(3);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(4);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(5);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(6);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(7);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(8);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(9);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(10);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(11);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(12);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(13);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(14);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(15);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(16);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(17);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(18);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(19);
				mXARM_OPPONENTPLAYER.AddPurchasedSkillVideoById(20);
				
			}
			return mXARM_OPPONENTPLAYER;
		} 
		set 
		{
			mXARM_OPPONENTPLAYER = value;
		}
	}
	
	/// <summary>
	/// Default local fighter: all five stats 50 as strings, level 1 with xp 10000, and -1 for each
	/// clothing slot; it links to its player but leaves the player's fighter field unset.
	/// </summary>
	public static XArmPlayersFighter XARM_PLAYERSFIGHTER
	{
		get
		{
			// The ! test uses UnityEngine.Object's bool conversion, which treats a destroyed
			// instance like null, matching the == null checks on the player properties.
			if (!mXARM_PLAYERSFIGHTER)
			{
				mXARM_PLAYERSFIGHTER = ScriptableObject.CreateInstance<XArmPlayersFighter>();

                mXARM_PLAYERSFIGHTER.firstname = "Quick";
                mXARM_PLAYERSFIGHTER.lastname = "Fighter";

                mXARM_PLAYERSFIGHTER.stamina = "50";
                mXARM_PLAYERSFIGHTER.mental = "50";
                mXARM_PLAYERSFIGHTER.punching = "50";
                mXARM_PLAYERSFIGHTER.kicking = "50";
                mXARM_PLAYERSFIGHTER.strength = "50";
				mXARM_PLAYERSFIGHTER.basemodel = "2";

                mXARM_PLAYERSFIGHTER.player = XARM_PLAYER;

                mXARM_PLAYERSFIGHTER.fighterId = "25";
                mXARM_PLAYERSFIGHTER.wins = "25";
                mXARM_PLAYERSFIGHTER.losses = "5";
				mXARM_PLAYERSFIGHTER.shirt = "-1";
				mXARM_PLAYERSFIGHTER.shorts = "-1";
				mXARM_PLAYERSFIGHTER.boots = "-1";
				mXARM_PLAYERSFIGHTER.gloves = "-1";

                mXARM_PLAYERSFIGHTER.style = "Brazilian Jiu-Jitsu";
                mXARM_PLAYERSFIGHTER.level = 1;
                mXARM_PLAYERSFIGHTER.xp = 10000;
			}
			return mXARM_PLAYERSFIGHTER;
		} 
		set 
		{
			mXARM_PLAYERSFIGHTER = value;
		}
	}
	
	/// <summary>
	/// Default opponent fighter: all five stats 0 with fixed clothing and model values, linked to
	/// XARM_OPPONENTPLAYER, whose default is built too if needed.
	/// </summary>
	public static XArmPlayersFighter XARM_OPPONENTFIGHTER
	{
		get
		{
			if (!mXARM_OPPONENTFIGHTER)
			{
				mXARM_OPPONENTFIGHTER = ScriptableObject.CreateInstance<XArmPlayersFighter>();

                mXARM_OPPONENTFIGHTER.firstname = "Op";
                mXARM_OPPONENTFIGHTER.lastname = "Guy";

                mXARM_OPPONENTFIGHTER.stamina = "0";
                mXARM_OPPONENTFIGHTER.mental = "0";
                mXARM_OPPONENTFIGHTER.punching = "0";
                mXARM_OPPONENTFIGHTER.kicking = "0";
                mXARM_OPPONENTFIGHTER.strength = "0";

                mXARM_OPPONENTFIGHTER.wins = "25";
                mXARM_OPPONENTFIGHTER.losses = "5";
				mXARM_OPPONENTFIGHTER.fighterId = "25";
                // ownerId 15 equals the playerid of the built-in opponent player, but not
                // necessarily of one loaded from XML.
                mXARM_OPPONENTFIGHTER.ownerId = "15";


				mXARM_OPPONENTFIGHTER.shirt = "18";
				mXARM_OPPONENTFIGHTER.shorts = "11";
				mXARM_OPPONENTFIGHTER.tattooupper = "1";
				mXARM_OPPONENTFIGHTER.basemodel = "4";

				mXARM_OPPONENTFIGHTER.player = XARM_OPPONENTPLAYER;
                mXARM_OPPONENTFIGHTER.style = "Brazilian Jiu-Jitsue";

			}
			return mXARM_OPPONENTFIGHTER;
		} 
		set 
		{
			mXARM_OPPONENTFIGHTER = value;
		}
	}

}
