/*
 * Adds a centred orange status text to the base popup, parented to mParent so it slides with the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class XArmPopupWithText : XArmPopup {

	protected UIGameObject mStatusText;

	public XArmPopupWithText () : base () {}


	public override void Constructor (Hashtable aObject) {
		base.Constructor (aObject);

		ConstructStatusText ();
	}

	protected virtual void ConstructStatusText(){

		mStatusText = Fonts.GETTEXTBLOCK (mPopupToolkit, "sqrRoman", Fonts.COLOR_ORANGE, TextAnchor.MiddleCenter, TextAlignment.Center, 14);	
		mStatusText.parentUIObject = mParent;
		// A z of -1 puts the text in front of the background, which sits at z 0.
		mStatusText.localPosition = new Vector3 (0, 0, -1);
	}

	/// <summary>
	/// Replaces the text through the TextMesh on the text block's client, so it can only be called
	/// after Constructor has built mStatusText.
	/// </summary>
	public virtual void ChangePopupMessage( string aText ){
		TextMesh pTextMesh = mStatusText.client.GetComponent<TextMesh> ();
		pTextMesh.text = aText;
	}
}
