/*
 * End-of-round popup: two facing columns, each with a name, a score and an info line, over a
 * results background, plus a close button that raises onClose. Left blocks are anchored
 * upper-right and right blocks upper-left at mirrored x, so text grows outward from the gap. The
 * info rows cache their TextMesh, while the name and score properties look theirs up on every
 * access.
 */
using System.Collections;
using UnityEngine;

public class XArmEndGamePopup : XArmPopup	
{
	public delegate void VoidDelegate();

	protected UIGameObject mLeftInfoText;
	protected UIGameObject mRightInfoText;
	protected UIGameObject mLeftRoundScore;
	protected UIGameObject mRightRoundScore;
	protected UIGameObject mLeftRoundName;
	protected UIGameObject mRightRoundName;
	protected TextMesh mLeftInfoTextMesh;
	protected TextMesh mRightInfoTextMesh;
	protected UIButton mCloseButton;
	
	public event VoidDelegate onClose;
	
	public string leftInfo
	{	
		get
		{
			return mLeftInfoTextMesh.text;
		}
		set
		{
			mLeftInfoTextMesh.text = value;
		}
	}
	
	public string rightInfo
	{
		get
		{
			return mRightInfoTextMesh.text;
		}
		set
		{
			mRightInfoTextMesh.text = value;
		}
	}
	
	public string leftScore
	{
		get
		{
			return mLeftRoundScore.client.GetComponent<TextMesh>().text;
		}
		set
		{
			mLeftRoundScore.client.GetComponent<TextMesh>().text = value;
		}
	}
	
	public string rightScore
	{
		get
		{
			return mRightRoundScore.client.GetComponent<TextMesh>().text;
		}
		set
		{
			mRightRoundScore.client.GetComponent<TextMesh>().text = value;
		}
	}

	public string leftName
	{
		get
		{
			return mLeftRoundName.client.GetComponent<TextMesh>().text;
		}
		set
		{
			string rString = value;
			// Names over 8 characters keep their first 8, so "ABCDEFGHIJ" shows as "ABCDEFGH"; a
			// null value throws at the Length check.
			if(rString.Length > 8)
			{
				rString = rString.Substring(0,8);
			}
			mLeftRoundName.client.GetComponent<TextMesh>().text = rString;
		}
	}
	
	public string rightName
	{
		get
		{
			return mRightRoundName.client.GetComponent<TextMesh>().text;
		}
		set
		{
			string rString = value;
			if(rString.Length > 8)
			{
				rString = rString.Substring(0,8);
			}
			mRightRoundName.client.GetComponent<TextMesh>().text = rString;
		}
	}



	
	
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		
		// With hdMultiplier 2, offset is 200 and columns sit at x = ±(200 - 40) = ±160. Names are
		// 60*hd above offsetY, scores 32*hd, and info lines at offsetY.
		float offset = 100*UI.instance.hdMultiplier;
		float offsetY = UI.instance.hdMultiplier*5;
		
		mLeftRoundName = Fonts.GETTEXTBLOCK(mPopupToolkit,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,20);
		mLeftRoundName.parentUIObject = mParent;
		mLeftRoundName.localPosition = new Vector3(-offset + UI.instance.hdMultiplier*20,offsetY + 60*UI.instance.hdMultiplier,-3);
		
		mRightRoundName = Fonts.GETTEXTBLOCK(mPopupToolkit,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,20);
		mRightRoundName.parentUIObject = mParent;
		mRightRoundName.localPosition = new Vector3(offset - UI.instance.hdMultiplier*20,offsetY + 60*UI.instance.hdMultiplier,-3);

		mLeftRoundScore = Fonts.GETTEXTBLOCK(mPopupToolkit,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,20);
		mLeftRoundScore.parentUIObject = mParent;
		mLeftRoundScore.localPosition = new Vector3(-offset + UI.instance.hdMultiplier*20,offsetY + 32*UI.instance.hdMultiplier,-3);
		
		mRightRoundScore = Fonts.GETTEXTBLOCK(mPopupToolkit,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,20);
		mRightRoundScore.parentUIObject = mParent;
		mRightRoundScore.localPosition = new Vector3(offset - UI.instance.hdMultiplier*20,offsetY + 32*UI.instance.hdMultiplier,-3);
		
		
		mLeftInfoText = Fonts.GETTEXTBLOCK(mPopupToolkit, "sqrRoman",Fonts.COLOR_WHITE, TextAnchor.UpperRight, TextAlignment.Right,14);
		mLeftInfoText.parentUIObject = mParent;
		mLeftInfoText.localPosition = new Vector3(-offset + UI.instance.hdMultiplier*20, offsetY,-3);

		mRightInfoText = Fonts.GETTEXTBLOCK(mPopupToolkit,"sqrRoman",Fonts.COLOR_WHITE, TextAnchor.UpperLeft, TextAlignment.Left,14);
		mRightInfoText.parentUIObject = mParent;
		mRightInfoText.localPosition = new Vector3(offset - UI.instance.hdMultiplier*20, offsetY,-3);
		
		mCloseButton = UIButton.create(mPopupToolkit,"Close_Up.png","Close_Down.png",0,0);
		mCloseButton.centerize();
		mCloseButton.parentUIObject = mParent;
		// Half a screen height below the parent's origin, raised by half the button's height plus
		// 6*hdMultiplier so its lower edge clears that line by that margin.
		mCloseButton.localPosition = new Vector3(0,-Screen.height/2+mCloseButton.height/2f+UI.instance.hdMultiplier*6,-2);
		mCloseButton.onTouchUpInside += OnClose;
		
		// leftInfo and rightInfo use these cached meshes, so they must be set before either
		// property is touched.
		mLeftInfoTextMesh = mLeftInfoText.client.GetComponent<TextMesh>();
		mRightInfoTextMesh = mRightInfoText.client.GetComponent<TextMesh>();		
		
		mDepth = 0;	
	}
	
	public override void AddBackground ()
	{
		// The background sprite is made on the popup toolkit at depth 2, parented to mParent and
		// centred at the world origin.
		mPopupBackground = mPopupToolkit.addSprite("RoundResult_WithText.png",0,0,2);
		mPopupBackground.positionCenter();
		mPopupBackground.centerize();	
		mPopupBackground.parentUIObject = mParent;
		mPopupBackground.position = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Only raises onClose; the popup does not hide or destroy itself here.
	/// </summary>
	void OnClose(UIButton u)
	{
		if(onClose != null)
		{
			onClose();
		}
	}
	
	/// <summary>
	/// After the base teardown, animations on mParent stop and every sprite and text block from
	/// Constructor and AddBackground is destroyed.
	/// </summary>
	public override void DestroyObject ()
	{
		base.DestroyObject ();
		UIAnimation.stopAllAnimationsForObject(mParent);
		mCloseButton.destroy();
		mPopupBackground.destroy();
		mLeftInfoText.destroy();
		mRightInfoText.destroy();
		mLeftRoundScore.destroy();
		mRightRoundScore.destroy();
		mLeftRoundName.destroy();
		mRightRoundName.destroy();
	}
	
	public virtual void ChangePopupMessage(string aText)
	{}
		
}
