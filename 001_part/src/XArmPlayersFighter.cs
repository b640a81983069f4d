/*
 * Holds one fighter's profile, filled either from a server XML node through Constructor or from
 * Unity PlayerPrefs through LoadFromCache, and written back with SaveToCache. Level is not stored
 * with the other fields but recomputed from xp on each read, and XPFromLevel gives the matching
 * band edges. The static GET methods map a fighter id string to a prefab, a ragdoll prefab and an
 * AI controller, so one id picks all three. FIGHTER_TUTORIAL ("-1") also marks an empty cache:
 * DestroyCache writes it, and LoadFromCache returns null when the cached fighter_id equals it.
 */
using System.Collections;

using UnityEngine;


public class XArmPlayersFighter:BaseScriptable {

    /// <summary>
    /// Each read calls Resources.Load again with no caching, and the cast gives null if nothing
    /// exists at that path.
    /// </summary>
    public static GameObject ANIMATIONS_MASTERPREFAB{

    get{
        return (GameObject) Resources.Load("XArmPuppet/Prefabs/AnimationsMaster");
    }

    }

	/// <summary>
	/// Ids are compared as strings by value in the GET switches, so a value such as "07" would not
	/// match FIGHTER_FREDERICKSTEEN.
	/// </summary>
	public const string FIGHTER_BONDLAPUA = "1";
	public const string FIGHTER_JAMESCORDREY = "2";
	public const string FIGHTER_FREDERICKSTEEN = "7";
	public const string FIGHTER_HOMERMOORE = "4";
	public const string FIGHTER_IVANGATOLOAI = "3";
	public const string FIGHTER_ALMERO = "5";
	/// <summary>
	/// Besides naming the tutorial fighter, "-1" is the fill value in DestroyCache and the fallback
	/// for every key read in LoadFromCache, so a cached fighter_id of "-1" means no fighter is
	/// cached.
	/// </summary>
	public const string FIGHTER_TUTORIAL = "-1";

	protected string fighter_id;
	protected string fighter_firstname;
	protected string fighter_lastname;
	protected string fighter_nickname;
	protected string fighter_owner;
	protected XArmPlayer fighter_player;

	protected int fighter_level;
	protected int fighter_xp;
	/// <summary>
	/// Win, loss and attribute counts are kept as strings exactly as read from XML or PlayerPrefs;
	/// totals parses the five attributes when numbers are needed.
	/// </summary>
	protected string fighter_wins;
	protected string fighter_losses;
	protected string fighter_image;
	protected string fighter_stamina;
	protected string fighter_strength;
	protected string fighter_punching;
	protected string fighter_kicking;
	protected string fighter_mental;
	/// <summary>
	/// Clothing, tattoo and hair slots start at "-1" and keep that value when Constructor gets no
	/// playerNode.
	/// </summary>
	protected string fighter_shirt = "-1";
	protected string fighter_tattooupper = "-1";
	protected string fighter_tattoolower = "-1";
	protected string fighter_boots = "-1";
	protected string fighter_gloves = "-1";
	protected string fighter_shorts = "-1";
	protected string fighter_hair = "-1";
	protected string fighter_basemodel;
	protected string fighter_style;

    //Getters
    public string fighterFullName{

    get{

        // Each name is cut to at most 8 characters before the two are joined with one space, e.g.
        // "Alexander" and "Montgomery" give "Alexande Montgome"; a null firstname or lastname
        // throws at the Length check.
        string shortFirstName = firstname;

       		if(shortFirstName.Length>8){

       			shortFirstName = shortFirstName.Substring(0,8);

       		}
       		string shortLastName = lastname;
       		if(shortLastName.Length>8){

       			shortLastName = shortLastName.Substring(0,8);
       		}

            return shortFirstName + " "+ shortLastName;

    }
    }

	public string fighterId{
		get{
			return fighter_id;
		}set{
			fighter_id = value;
		}
	}
	public string firstname{
		get{
			return fighter_firstname;
		}set{
			fighter_firstname = value;
		}
	}
	public string lastname{
		get{
			return fighter_lastname;
		}set{
			fighter_lastname = value;
		}
	}
	public string nickname{
		get{
			return fighter_nickname;
		}set{
			fighter_nickname = value;
		}
	}
	public string ownerId{
		get{
			return fighter_owner;
		}set{
			fighter_owner = value;
		}
	}
	/// <summary>
	/// Neither Constructor nor LoadFromCache fills this reference and SaveToCache does not write
	/// it, so it is only set by a caller through this setter.
	/// </summary>
	public XArmPlayer player{
		get{
			return fighter_player;
		}set{
			fighter_player = value;
		}
	}
	public int level{
		// Derived from fighter_xp on every read, so changing xp changes level at once; 500 to 1499
		// is a band 1000 wide, while levels 3 to 9 each span 500.
		get{

            // Bands run in steps of 500 from 500 up, e.g. 1600 xp gives level 3.
            if(fighter_xp >= -1 && fighter_xp < 500){
                return 1;

            }else if(fighter_xp >= 500 && fighter_xp < 1500){
                return 2;

            }else if(fighter_xp >= 1500 && fighter_xp < 2000){
                return 3;

            }else if(fighter_xp >= 2000 && fighter_xp < 2500){
                return 4;

            }else if(fighter_xp >= 2500 && fighter_xp < 3000){
                return 5;

            }else if(fighter_xp >= 3000 && fighter_xp < 3500){
                return 6;

            }else if(fighter_xp >= 3500 && fighter_xp < 4000){
                return 7;

            }else if(fighter_xp >= 4000 && fighter_xp < 4500){
                return 8;

            }else if(fighter_xp >= 4500 && fighter_xp < 5000){
                return 9;

            }else if(fighter_xp >= 5000){
                // Integer division happens before FloorToInt, so 5000 gives 10 and 6800 gives 13;
                // this lines up with XPFromLevel, which returns 5500 for level 10, the xp where
                // level 11 begins.
                return Mathf.FloorToInt(fighter_xp/500);
            }else{
                // Reached for xp below -1.
                return 1;
            }

		}set{
			fighter_level = value;
		}
	}

	/// <summary>
	/// Returns the xp at which the given level's band ends, e.g. 2 gives 1500 and 12 gives 6500.
	/// Negative levels return 1.
	/// </summary>
	public static int XPFromLevel(int aLevel){
	    //INT aFighter.XPFromLevel(int)
	    //Helper function that returns the amount of XP needed to reach the level passed in

        if(aLevel == 0){
            // Level 0 maps to 0 xp; levels 1 to 9 are listed by hand because their edges do not
            // follow one formula, with level 1 ending at 500 and level 2 at 1500.
            return 0;
        }else  if(aLevel == 1){
            return 500;
        }else  if(aLevel == 2){
            return 1500;
        }else  if(aLevel == 3){
            return 2000;
        }else  if(aLevel == 4){
            return 2500;
        }else  if(aLevel == 5){
            return 3000;
        }else  if(aLevel == 6){
            return 3500;
        }else  if(aLevel == 7){
            return 4000;
        }else  if(aLevel == 8){
            return 4500;
        }else  if(aLevel == 9){
            return 5000;
        }else  if(aLevel >= 10){
            // From level 10 up the edge is (aLevel+1)*500, e.g. 10 gives 5500, which the level
            // getter reads as 11, so each value here is the xp where the next level starts.
            return Mathf.FloorToInt((aLevel+1)*500);
        }else{
            return 1;
        }

	}

	/// <summary>
	/// Setting xp is the only way to move the level the getter reports, since that getter reads
	/// fighter_xp alone.
	/// </summary>
	public int xp{
		get{
			return fighter_xp;
		}set{
			fighter_xp = value;
		}
	}
	public string wins{
		get{
			return fighter_wins;
		}set{
			fighter_wins = value;
		}
	}
	public string losses{
		get{
			return fighter_losses;
		}set{
			fighter_losses = value;
		}
	}
	public string image{
		get{
			return fighter_image;
		}set{
			fighter_image = value;
		}
	}
	public string stamina{
		get{
			return fighter_stamina;
		}set{
			fighter_stamina = value;
		}
	}
	public string strength{
		get{
			return fighter_strength;
		}set{
			fighter_strength = value;
		}
	}
	public string punching{
		get{
			return fighter_punching;
		}set{
			fighter_punching = value;
		}
	}
	public string kicking{
		get{
			return fighter_kicking;
		}set{
			fighter_kicking = value;
		}
	}
	public string mental{
		get{
			return fighter_mental;
		}set{
			fighter_mental = value;
		}
	}

	public int totals{
		get{
			// Parses the five attribute strings on every read, e.g. "10","12","8","9","11" give
			// 50; a null or non-numeric attribute makes int.Parse throw, so this only works once
			// Constructor or LoadFromCache has filled them with numbers.
			return int.Parse(stamina) + int.Parse(strength) + int.Parse(punching) + int.Parse(kicking) + int.Parse(mental);
		}
	}

	public string shirt{
		get{
			return fighter_shirt;
		}set{
			fighter_shirt = value;
		}
	}
	public string tattooupper{
		get{
			return fighter_tattooupper;
		}set{
			fighter_tattooupper = value;
		}
	}
	public string tattoolower{
		get{
			return fighter_tattoolower;
		}set{
			fighter_tattoolower = value;
		}
	}
	public string boots{
		get{
			return fighter_boots;
		}set{
			fighter_boots = value;
		}
	}
	public string gloves{
		get{
			return fighter_gloves;
		}set{
			fighter_gloves = value;
		}
	}
	public string shorts{
		get{
			return fighter_shorts;
		}set{
			fighter_shorts = value;
		}
	}
	public string hair{
		get{
			return fighter_hair;
		}set{
			fighter_hair = value;
		}
	}
	public string basemodel{
		get{
			return fighter_basemodel;
		}set{
			fighter_basemodel = value;
		}
	}
	public string style{
		get{
			return fighter_style;
		}set{
			fighter_style = value;
		}
	}

	//Constructor
	public override void Constructor(Hashtable aObject){
		// Runs the base setup with the same Hashtable before any fighter field is read.
		base.Constructor(aObject);


		// Without a playerNode key nothing below runs, so every field keeps its initial value,
		// e.g. clothing stays "-1" and xp stays 0.
		if(aObject.ContainsKey("playerNode")){

			XMLNode playerNode = (XMLNode) aObject["playerNode"];

			this.fighter_id = playerNode.GetValue("@fighter_id");
			// Names and style are read with GetUnescapedValue, while the other attributes use
			// GetValue as they come.
			this.fighter_firstname = playerNode.GetUnescapedValue("@fighter_firstname");
			this.fighter_lastname = playerNode.GetUnescapedValue("@fighter_lastname");
			this.fighter_nickname = playerNode.GetUnescapedValue("@fighter_nickname");
			this.fighter_owner = playerNode.GetValue("@fighter_owner");
			// xp is the only field parsed here; a value int.Parse cannot read throws and leaves
			// every field after this line unset.
			this.fighter_xp = int.Parse(playerNode.GetValue("@fighter_xp"));
			this.fighter_wins = playerNode.GetValue("@fighter_wins");
			this.fighter_losses = playerNode.GetValue("@fighter_losses");
			this.fighter_strength = playerNode.GetValue("@fighter_strength");
			this.fighter_punching = playerNode.GetValue("@fighter_punching");
			this.fighter_kicking = playerNode.GetValue("@fighter_kicking");
			this.fighter_mental = playerNode.GetValue("@fighter_mental");
			this.fighter_stamina = playerNode.GetValue("@fighter_stamina");
			this.fighter_shirt = playerNode.GetValue("@fighter_shirt");
			this.fighter_tattooupper = playerNode.GetValue("@fighter_tattooupper");
			this.fighter_tattoolower = playerNode.GetValue("@fighter_tattoolower");
			this.fighter_boots = playerNode.GetValue("@fighter_boots");
			this.fighter_shorts = playerNode.GetValue("@fighter_shorts");
			this.fighter_hair = playerNode.GetValue("@fighter_hair");
			this.fighter_gloves = playerNode.GetValue("@fighter_gloves");
			this.fighter_basemodel = playerNode.GetValue("@fighter_basemodel");
			this.fighter_style = playerNode.GetUnescapedValue("@fighter_style");

			Debug.Log("Finished XML Players Fighter");
		}

	}

	/// <summary>
	/// Only boots, gloves, shirt and shorts are handled; any other category, tattoos and hair
	/// included, falls through the switch and changes nothing. The number is stored as its decimal
	/// string, e.g. 12 becomes "12", and nothing reaches PlayerPrefs until SaveToCache runs.
	/// </summary>
	public void setClothingItem(int aItemNumber, string aCategory){

		switch(aCategory){
			case "boots":
			Debug.Log("Setting Boots");
			fighter_boots = "" + aItemNumber;
			break;

			case "gloves":
			Debug.Log("Setting Gloves");
			fighter_gloves = "" + aItemNumber;
			break;

			case "shirt":
			Debug.Log("Setting Shirt" +aItemNumber);
			fighter_shirt = "" + aItemNumber;
			break;

			case "shorts":
			Debug.Log("Setting Shorts");
			fighter_shorts = "" + aItemNumber;
			break;
		}

	}


	/// <summary>
	/// Overwrites cached keys with "-1" instead of deleting them, which is enough for LoadFromCache
	/// to return null because it checks only fighter_id. The fields of this instance in memory stay
	/// as they were.
	/// </summary>
	public void DestroyCache(){
		PlayerPrefs.SetString("fighter_id",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_firstname",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_lastname",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_nickname",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_owner",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_xp",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_wins",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_losses",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_strength",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_punching",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_kicking",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_mental",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_stamina",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_style",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_shirt",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_tattooupper",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_boots",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_shorts",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_hair",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_gloves",FIGHTER_TUTORIAL);
		PlayerPrefs.SetString("fighter_basemodel",FIGHTER_TUTORIAL);
	}

	/// <summary>
	/// Writes fighter fields under the same keys LoadFromCache reads; xp becomes a string because
	/// SetString is used. level, image and player are not written, so after a reload level comes
	/// back from xp alone.
	/// </summary>
	public void SaveToCache(){
		// LoadFromCache only logs this value and does not compare it.
		PlayerPrefs.SetString("xarm_version","1.3");
		PlayerPrefs.SetString("fighter_id",fighter_id);
		PlayerPrefs.SetString("fighter_firstname",fighter_firstname);
		PlayerPrefs.SetString("fighter_lastname",fighter_lastname);
		PlayerPrefs.SetString("fighter_nickname",fighter_nickname);
		PlayerPrefs.SetString("fighter_owner",fighter_owner);
		PlayerPrefs.SetString("fighter_xp",fighter_xp + "");
		PlayerPrefs.SetString("fighter_wins",fighter_wins);
		PlayerPrefs.SetString("fighter_losses",fighter_losses);
		PlayerPrefs.SetString("fighter_strength",fighter_strength);
		PlayerPrefs.SetString("fighter_punching",fighter_punching);
		PlayerPrefs.SetString("fighter_kicking",fighter_kicking);
		PlayerPrefs.SetString("fighter_mental",fighter_mental);
		PlayerPrefs.SetString("fighter_stamina",fighter_stamina);
		PlayerPrefs.SetString("fighter_shirt",fighter_shirt);
		PlayerPrefs.SetString("fighter_tattooupper",fighter_tattooupper);
		PlayerPrefs.SetString("fighter_tattoolower",fighter_tattoolower);
		PlayerPrefs.SetString("fighter_boots",fighter_boots);
		PlayerPrefs.SetString("fighter_shorts",fighter_shorts);
		PlayerPrefs.SetString("fighter_hair",fighter_hair);
		PlayerPrefs.SetString("fighter_gloves",fighter_gloves);
		PlayerPrefs.SetString("fighter_basemodel",fighter_basemodel);
		PlayerPrefs.SetString("fighter_style",fighter_style);
	}

	/// <summary>
	/// Returns null when there is no fighter_id key or it holds "-1", e.g. after DestroyCache.
	/// Otherwise it makes a fresh instance and sets its fields directly without calling
	/// Constructor, so the base.Constructor step that Constructor performs does not run for it.
	/// </summary>
	public static XArmPlayersFighter LoadFromCache(){


		Debug.Log(PlayerPrefs.GetString("xarm_version",FIGHTER_TUTORIAL));
		if(PlayerPrefs.GetString("fighter_id",FIGHTER_TUTORIAL) != FIGHTER_TUTORIAL){

		XArmPlayersFighter aFighter = XArmPlayersFighter.CreateInstance<XArmPlayersFighter>();
		aFighter.fighter_id = PlayerPrefs.GetString("fighter_id",FIGHTER_TUTORIAL);
		aFighter.fighter_firstname = PlayerPrefs.GetString("fighter_firstname",FIGHTER_TUTORIAL);
		aFighter.fighter_lastname = PlayerPrefs.GetString("fighter_lastname",FIGHTER_TUTORIAL);
		aFighter.fighter_nickname = PlayerPrefs.GetString("fighter_nickname",FIGHTER_TUTORIAL);
		aFighter.fighter_owner = PlayerPrefs.GetString("fighter_owner",FIGHTER_TUTORIAL);
		// A missing fighter_xp key falls back to "-1", which parses to -1 and reads as level 1.
		aFighter.fighter_xp = int.Parse(PlayerPrefs.GetString("fighter_xp",FIGHTER_TUTORIAL));
		aFighter.fighter_wins = PlayerPrefs.GetString("fighter_wins",FIGHTER_TUTORIAL);
		aFighter.fighter_losses = PlayerPrefs.GetString("fighter_losses",FIGHTER_TUTORIAL);
		aFighter.fighter_strength = PlayerPrefs.GetString("fighter_strength",FIGHTER_TUTORIAL);
		aFighter.fighter_punching = PlayerPrefs.GetString("fighter_punching",FIGHTER_TUTORIAL);
		aFighter.fighter_kicking = PlayerPrefs.GetString("fighter_kicking",FIGHTER_TUTORIAL);
		aFighter.fighter_mental = PlayerPrefs.GetString("fighter_mental",FIGHTER_TUTORIAL);
		aFighter.fighter_stamina = PlayerPrefs.GetString("fighter_stamina",FIGHTER_TUTORIAL);
		aFighter.fighter_shirt = PlayerPrefs.GetString("fighter_shirt",FIGHTER_TUTORIAL);
		aFighter.fighter_tattooupper = PlayerPrefs.GetString("fighter_tattooupper",FIGHTER_TUTORIAL);
		aFighter.fighter_tattoolower = PlayerPrefs.GetString("fighter_tattoolower",FIGHTER_TUTORIAL);
		aFighter.fighter_boots = PlayerPrefs.GetString("fighter_boots",FIGHTER_TUTORIAL);
		aFighter.fighter_shorts = PlayerPrefs.GetString("fighter_shorts",FIGHTER_TUTORIAL);
		aFighter.fighter_hair = PlayerPrefs.GetString("fighter_hair",FIGHTER_TUTORIAL);
		aFighter.fighter_gloves = PlayerPrefs.GetString("fighter_gloves",FIGHTER_TUTORIAL);
		aFighter.fighter_basemodel = PlayerPrefs.GetString("fighter_basemodel",FIGHTER_TUTORIAL);
		aFighter.fighter_style = PlayerPrefs.GetString("fighter_style",FIGHTER_TUTORIAL);

		return aFighter;
		}
		return null;
	}


/// <summary>
/// Loads the prefab for the id from Resources on every call; ids with no case, FIGHTER_TUTORIAL
/// included, get the Frederick Steen prefab.
/// </summary>
public static GameObject GETBASEFIGHTER(string aFighterId){
    switch(aFighterId){
        case FIGHTER_JAMESCORDREY:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/JamesCordrey");

        case FIGHTER_FREDERICKSTEEN:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/FrederickSteen");

        case FIGHTER_BONDLAPUA:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/BondLapua");

        case FIGHTER_HOMERMOORE:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/HomerMoore");

        case FIGHTER_IVANGATOLOAI:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/IvanGatoloai");

        case FIGHTER_ALMERO:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/AlmeRo");

      default:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/FrederickSteen");
  }
}

/// <summary>
/// Follows the same id to prefab mapping as GETBASEFIGHTER with a Ragdoll suffix and the same
/// Frederick Steen fallback, so a new fighter id needs a case in both switches.
/// </summary>
public static GameObject GETBASEFIGHTERRAGDOLL(string aFighterId){
    switch(aFighterId){
        case FIGHTER_JAMESCORDREY:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/JamesCordreyRagdoll");

        case FIGHTER_FREDERICKSTEEN:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/FrederickSteenRagdoll");

        case FIGHTER_BONDLAPUA:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/BondLapuaRagdoll");

        case FIGHTER_HOMERMOORE:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/HomerMooreRagdoll");

        case FIGHTER_IVANGATOLOAI:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/IvanGatoloaiRagdoll");

        case FIGHTER_ALMERO:
            return (GameObject) Resources.Load("XArmPuppet/Prefabs/AlmeRoRagdoll");

      default:
        return (GameObject) Resources.Load("XArmPuppet/Prefabs/FrederickSteenRagdoll");
  }
}

/// <summary>
/// Creates a new controller on each call; unknown ids fall back to the James Cordrey controller,
/// not to Frederick Steen as the two prefab methods do, so an unknown id pairs the Frederick Steen
/// body with that controller.
/// </summary>
public static PuppetController GETCONTROLLER(string aFighterId){
    switch(aFighterId){
        case FIGHTER_JAMESCORDREY:
            return PuppetController.CreateInstance<XArmAI_JamesCordrey>();

        case FIGHTER_FREDERICKSTEEN:
            return PuppetController.CreateInstance<XArmAI_FredrickSteen>();

        case FIGHTER_BONDLAPUA:
            return PuppetController.CreateInstance<XArmAI_BondLapua>();

        case FIGHTER_HOMERMOORE:
            return PuppetController.CreateInstance<XArmAI_HomerMoore>();

        case FIGHTER_ALMERO:
            return PuppetController.CreateInstance<XArmAI_AlmeRo>();
        case FIGHTER_IVANGATOLOAI:
            return PuppetController.CreateInstance<XArmAI_IvanGatoloai>();

      default:
        return PuppetController.CreateInstance<XArmAI_JamesCordrey>();
  }

}

}
