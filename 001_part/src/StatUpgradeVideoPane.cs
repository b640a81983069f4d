/*
 * Fills a stat video pane with the video name and downloads its icon image. A coroutine waits for
 * the download and then sets the image as the icon's material texture. HideInfo and ShowInfo
 * switch the grey bar, the large text and the name text off or on together.
 */
using UnityEngine;
using System.Collections;

public class StatUpgradeVideoPane : BackNextSettable {

	public GameObject greyBar;
	
	public GameObject bigText;
	
	public GameObject icon;
	
	public TextMesh videoNameText;
	
	protected Texture2D mTexture;
    protected WWW mWWW;
	
	
	public override void SetupFromXmlNode (XMLNode aNode) {	
		string networkImageLocation = "http://uploads.example/admin/project/uploads/" + aNode.GetValue("@video_icon");
		
		videoNameText.text = aNode.GetUnescapedValue("@video_name");

		mWWW = new WWW (networkImageLocation);
		// The coroutine reads mWWW, so mWWW must be assigned before the coroutine starts.
		StartCoroutine (loadTexture());
	}	
	
	IEnumerator loadTexture()
    {
        // Wait for the download to complete
        yield return mWWW;
		
		Debug.Log("switchin text");
		icon.renderer.material.mainTexture = mWWW.texture;
	}
	
	/// <summary>
	/// Only the overlay elements are toggled, so the downloaded icon stays visible.
	/// </summary>
	public void HideInfo() {
		greyBar.active = false;
		bigText.active = false;
		videoNameText.gameObject.active = false;
	}
	
	public void ShowInfo() {
		greyBar.active = true;
		bigText.active = true;
		videoNameText.gameObject.active = true;
	}
}
