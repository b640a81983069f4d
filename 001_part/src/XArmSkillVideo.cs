/*
 * Holds one skill video and the unlockable tied to it, read once from an XMLNode in Constructor
 * and then exposed through read-only properties. Values are kept as the raw attribute strings;
 * only the name and description are URL-decoded, and that happens again on each read.
 */
using System.Collections;

using UnityEngine;

public class XArmSkillVideo:BaseScriptable { 

  protected string video_id;
  protected string video_name;
  protected string video_icon;
  protected string video_date;
  protected string video_file;
  protected string video_description;
  protected string video_unlockedmove;
  protected string unlockable_id;
  protected string unlockable_name;
  protected string unlockable_requiredlevel;
  protected string unlockable_cost;

    //Getters
  public string videoId{
    get{
      return video_id;
    }
  }
  public string videoName{
    get{
      // Decodes twice, so a value escaped twice, e.g. "%2520", comes back as a space.
      return WWW.UnEscapeURL(WWW.UnEscapeURL(video_name));
    }
  }
  public string videoIcon{
    get{
      return video_icon;
    }
  }
  public string videoDate{
    get{
      return video_date;
    }
  }
  public string videoFile{
    get{
      return video_file;
    }
  }
  public string videoDescription{
    get{
      return WWW.UnEscapeURL(WWW.UnEscapeURL(video_description));
    }
  }
  public string videoUnlockedMove{
    get{
      return video_unlockedmove;
    }
  }
  public string unlockableId{
    get{
      return unlockable_id;
    }
  }
  public string unlockableName{
    get{
      return unlockable_name;
    }
  }
  public string unlockableRequiredLevel{
    get{
      return unlockable_requiredlevel;
    }
  }
    public string unlockableCost{
    get{
      return unlockable_cost;
    }
  }
  //Constructor
  public override void Constructor(Hashtable aObject) {
        	base.Constructor(aObject);

    // A Hashtable gives null for a missing key, so without a "videoNode" entry the first GetValue
    // call below throws.
    XMLNode videoNode = (XMLNode)aObject["videoNode"];

    video_id = videoNode.GetValue("@video_id");
    video_name = videoNode.GetValue("@video_name");
    video_icon = videoNode.GetValue("@video_icon");
    video_date = videoNode.GetValue("@video_date");
    video_file = videoNode.GetValue("@video_file");
    video_unlockedmove = videoNode.GetValue("@video_unlockedmove");
    video_description = videoNode.GetValue("@video_description");
    //unlockable stuff
    unlockable_id = videoNode.GetValue("@unlockable_id");
    unlockable_name = videoNode.GetValue("@unlockable_name");
    unlockable_requiredlevel = videoNode.GetValue("@unlockable_requiredlevel");
    unlockable_cost = videoNode.GetValue("@unlockable_cost");

    // Logs the raw stored name, not the decoded videoName.
    Debug.Log("Created new XArmSkillVideo: "+video_id+" : "+video_name+" : "+unlockable_name);
  }
}
