/*
 * Shows a credits icon with a number or message beside it under one parent object, and hides and
 * destroys both parts together. It reports a fixed size of 120 by 20 units times hdMultiplier,
 * whatever the text says.
 */
using System.Collections;
using UnityEngine;

public class XArmXCreditsDisplay : XArmUIObject
{
	protected UISprite mIcon;
	protected UIGameObject mCreditsText;
	protected int mCredits;
	protected string mXCreditsSpriteName;
	
	public override void Constructor( System.Collections.Hashtable aObject )
	{
		base.Constructor(aObject);
		mToolkit = (UIToolkit)aObject["toolkit"];
		mParent = new UIObject();
		
		if (aObject.ContainsKey("xcreditsSprite"))
		{
			// The icon image can be swapped through the "xcreditsSprite" key; otherwise the
			// default name is used.
			mXCreditsSpriteName = (string)aObject["xcreditsSprite"];
		}
		else
		{
			mXCreditsSpriteName = "X-Credit.png";
		}
		
		mIcon = mToolkit.addSprite(mXCreditsSpriteName, 0, 0, -1);
		mIcon.parentUIObject = mParent;
		mIcon.localPosition = new Vector3(0,-5 * UI.instance.hdMultiplier, 0);
		
		mCreditsText = Fonts.GETTEXTBLOCK(mToolkit, "sqrRoman", Fonts.COLOR_WHITE, TextAnchor.MiddleLeft, TextAlignment.Left, 14);
		mCreditsText.parentUIObject = mParent;
		mCreditsText.localPosition = new Vector3(70 * UI.instance.hdMultiplier, -13 * UI.instance.hdMultiplier, 0);
		
		// Assigning through the override runs it, so the text and icon are made visible along with
		// the base state.
		hidden = false;
	}
	
	#region NESTED CLASSES (DESTRUCTION)

	public override void DestroyObject ()
	{
		mIcon.manager.removeElement(mIcon);
		mCreditsText.destroy();
		mCreditsText = null;
		
		base.DestroyObject();
	}

	#endregion
	
	public Vector3 iconOffset
	{
		set { mIcon.localPosition = value; }
	}
	
	public Vector3 textOffset
	{
		set { mCreditsText.localPosition = value; }
	}
	
	public override bool hidden
	{
		get {return base.hidden;}
		set {
			base.hidden = value;
			mCreditsText.hidden = value;
			mIcon.hidden = value;
		}
	}
	
	
	public void RightTopJustify()
	{
	}
	
	public int credits
	{
		get {return mCredits;}
		set{mCredits = value;
			mCreditsText.client.GetComponent<TextMesh>().text = mCredits.ToString();}
	}

	/// <summary>
	/// Replaces the shown text without touching mCredits, so credits still returns the last number
	/// set.
	/// </summary>
	public string message
	{
		set {mCreditsText.client.GetComponent<TextMesh>().text = value;}
	}

	public override float width
	{
		// Fixed rather than measured: with hdMultiplier 2 this is 240, and height is 40.
		get {return 120 * UI.instance.hdMultiplier;}
	}
	
	public override float height
	{
		get {return 20 * UI.instance.hdMultiplier;}
	}
}
