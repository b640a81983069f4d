/*
 * Fills a skill video pane with the video's name, its required unlock level and the current
 * fighter's level. It then starts downloading the video's icon image and applies the image to the
 * icon's material once the download finishes.
 */
using UnityEngine;
using System.Collections;

public class SkillUpgradeVideoPane : BackNextSettable {

	public GameObject icon;
	
	public TextMesh videoNameText;
	
	public TextMesh videoLevelText;
	public TextMesh playerLevelText;
	
	protected Texture2D mTexture;
    protected WWW mWWW;
	
	
	public override void SetupFromXmlNode (XMLNode aNode) {	
		string networkImageLocation = "http://uploads.example/admin/project/uploads/" + aNode.GetValue("@video_icon");
		
		videoNameText.text = aNode.GetUnescapedValue("@video_name");
		videoLevelText.text = aNode.GetUnescapedValue("@unlockable_requiredlevel");
		// Concatenating with an empty string turns the numeric level into text.
		playerLevelText.text = Globals.XARM_PLAYERSFIGHTER.level + string.Empty;


		mWWW = new WWW (networkImageLocation);
		// The download has already started, and the coroutine waits on the stored mWWW.
		StartCoroutine (loadTexture());
	}	
	
	IEnumerator loadTexture()
    {
        // Wait for the download to complete
        yield return mWWW;
		
		Debug.Log("switchin text");
		// This runs only after the yield on mWWW resumes, when the download is done.
		icon.renderer.material.mainTexture = mWWW.texture;
	}

}
