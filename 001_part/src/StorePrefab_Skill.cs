/*
 * Fills a skill store item from an XML node: name, required level, the player's fighter level and
 * a cost label. It then downloads the icon and applies it as the icon material's texture when
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StorePrefab_Skill : BackNextSettable
{
    
    public GameObject icon;
    
    public TextMesh videoNameText;
    public TextMesh videoLevelText;
    public TextMesh playerLevelText;
    public TextMesh costText;
    
    protected Texture2D mTexture;
    protected WWW mWWW;
    

    
    public StorePrefab_Skill() : 
            base()
    {
    }
    
    public override void SetupFromXmlNode(XMLNode aNode)
    {
        string iconImage =  "http://assets.example/admin/project/uploads/"+aNode.GetValue("@video_icon");
        videoNameText.text = aNode.GetUnescapedValue("@video_name");
        
        
        videoLevelText.text = aNode.GetUnescapedValue("@unlockable_requiredlevel");
        playerLevelText.text = Globals.XARM_PLAYERSFIGHTER.level+"";
        // Labels take precedence in order: an owned video gives OWN; otherwise a required level
        // above the fighter's gives LOCKED; otherwise the cost attribute shows. For example,
        // required 5 with level 4 is LOCKED, while level 5 shows the cost because the test is
        // strict. A non-numeric id or level attribute makes int.Parse throw.
        if(Globals.XARM_PLAYER.OwnsSkillVideo(int.Parse(aNode.GetValue("@video_id"))))
            costText.text = "OWN";
        else
        {
            int reqLevel= int.Parse(aNode.GetValue("@unlockable_requiredlevel"));
            if(reqLevel>Globals.XARM_PLAYERSFIGHTER.level)
            {
                costText.text = "LOCKED";
            }
            else
                costText.text = aNode.GetUnescapedValue("@unlockable_cost");
        }
        
        
        
        
        mWWW = new WWW(iconImage);
        StartCoroutine(loadTexture());
    }
    
    private IEnumerator loadTexture()
    {
        
        yield return mWWW;
        Debug.Log("switchin text");
        icon.renderer.material.mainTexture = mWWW.texture;
    } 
}
