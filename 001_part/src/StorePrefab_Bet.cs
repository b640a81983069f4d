/*
 * Fills one store item from an XML node. The name and cost attributes go straight into two text
 * meshes. The icon is fetched over the web, and a coroutine applies it once the download finishes.
 * HideInfo and ShowInfo switch the grey bar, big text and both text meshes off or on as one group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class StorePrefab_Bet : BackNextSettable
{
    public GameObject greyBar;
    public GameObject bigText;
    public GameObject icon;
    
    public TextMesh videoNameText;
    public TextMesh videoCostText;
    
    protected Texture2D mTexture;
    protected WWW mWWW;
    
    
    public StorePrefab_Bet() : 
            base()
    {
    }
    
    public override void SetupFromXmlNode(XMLNode aNode)
    {
        // The icon attribute is appended as read, without unescaping, to a fixed uploads path.
        string iconImage =  "http://assets.example/admin/project/uploads/"+aNode.GetValue("@video_icon");

        videoNameText.text = aNode.GetUnescapedValue("@video_name");
        videoCostText.text = aNode.GetUnescapedValue("@video_cost");
        
        mWWW = new WWW(iconImage);
        StartCoroutine(loadTexture());
        
    }
    
    private IEnumerator loadTexture()
    {
        
        // Waits for the download to complete before its texture is read and assigned to the icon's
        // material.
        yield return mWWW;
        Debug.Log("switchin text");
        icon.renderer.material.mainTexture = mWWW.texture;
    }
    
    public void HideInfo()
    {
        greyBar.active = false;
        bigText.active = false;
        videoCostText.gameObject.active = false;
        videoNameText.gameObject.active = false;
                      
        
    }
    public void ShowInfo()
    {
        greyBar.active = true;
        bigText.active = true;
        videoNameText.gameObject.active = true;
        videoCostText.gameObject.active = true;   
        
    }
        
    
}
