/*
 * Builds a two-fighter selection screen: a title, a central info panel flanked by two stat
 * columns, name tags with a reward line, fight and back buttons, and a back/next selector.
 * Constructor must run first, since it creates every field the setters and Hide use. Callers then
 * fill each side through the two SetInformation methods and the name and reward properties. Button
 * releases surface as the onChoose and onBackPressed events. HideSelectors and ShowSelectors
 * toggle input, and Hide removes the layout with fades.
 */
using System;
using System.Collections;
using UnityEngine;
using Easing;

public class ChooseOpponentScreen : XArmScreen
{
	protected XArmBackNextSelector mBackNextSelector;

	protected UISprite mTitle;

	
	
	protected UIGameObject mFighterFightingStyle;

	/// <summary>
	/// Both events stay null until someone subscribes, so the private button handlers check for
	/// null before raising them.
	/// </summary>
	public delegate void VoidDelegate();
	public event VoidDelegate onBackPressed;
	public event VoidDelegate onChoose;

	protected UIButton mFightNowButton;
	protected UIButton mBackButton;

	
	/// <summary>
	/// Background panel for the stat columns; its position and size anchor every stat coordinate
	/// computed in Constructor.
	/// </summary>
	protected UISprite mCenterBrosef;
	
	protected UIGameObject mLeftName;
	protected UIGameObject mRightName;
	protected UISprite mLeftBar;		
	protected UISprite mRightBar;
	
	protected UIGameObject mLeftStamina;
	protected UIGameObject mLeftStrength;
	protected UIGameObject mLeftPunching;
	protected UIGameObject mLeftKicking;
	protected UIGameObject mLeftMental;	
	protected UIGameObject mLeftStatCount;
	protected UIGameObject mLeftLevel;
	protected UIGameObject mLeftWins;
	protected UIGameObject mLeftLosses;
	protected UIGameObject mLeftXP;
	
	protected UIGameObject mRightStamina;
	protected UIGameObject mRightStrength;
	protected UIGameObject mRightPunching;
	protected UIGameObject mRightKicking;
	protected UIGameObject mRightMental;	
	protected UIGameObject mRightStatCount;
	protected UIGameObject mRightLevel;
	protected UIGameObject mRightWins;
	protected UIGameObject mRightLosses;
	protected UIGameObject mRightXP;
	
	protected UIGameObject mRightRewardIcon;
	protected UIGameObject mRightRewardAmount;


	
	/// <summary>
	/// mTonsOfInfoParent groups the panel and all twenty stat blocks, and it is itself a child of
	/// mMasterParent, which also holds the fight button; scaling the master shrinks all of them as
	/// one unit.
	/// </summary>
	protected UIObject mTonsOfInfoParent;
	protected UIObject mMasterParent;

	
	/// <summary>
	/// Write-only; upper-cases the text, so a null value throws, and it needs Constructor to have
	/// created mLeftName.
	/// </summary>
	public string leftName
	{
		set { mLeftName.client.GetComponent<TextMesh>().text = value.ToUpper(); }
	}
	
	public string rightName
	{
		set { mRightName.client.GetComponent<TextMesh>().text = value.ToUpper(); }
	}
	
	/// <summary>
	/// Appends the currency label, so a value of 300 shows as "300 X-Credits".
	/// </summary>
	public int reward
	{
		set { mRightRewardAmount.client.GetComponent<TextMesh>().text = value+" X-Credits"; }
	}

	public ChooseOpponentScreen ()
	{

	}

	/// <summary>
	/// base.Constructor must come first because it fills the toolkit list that every
	/// GetToolkitByFilename call here searches.
	/// </summary>
	public override void Constructor( Hashtable aObject)
	{
		base.Constructor (aObject);

		mBackNextSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mBackNextSelector.Constructor(new Hashtable{
			{"hudToolkit",GetToolkitByFilename("SCROLLNEXT_UP.png")}
		});
		
		
		mFightNowButton = UIButton.create(GetToolkitByFilename("Fight_Up.png"),"Fight_Up.png","Fight_Down.png",0,0);
		mFightNowButton.centerize();
		// Y grows negative downward in this UI space, so -Screen.height plus half the height puts
		// the centred button flush with the bottom edge.
		mFightNowButton.position = new Vector3( Screen.width/2,-Screen.height + mFightNowButton.height/2,0);
		mFightNowButton.onTouchUpInside += OnChoose;
		
		mBackButton = UIButton.create(GetToolkitByFilename("Back_Up.png"), "Back_Up.png", "Back_Down.png",0,0,1);
		// Right edge minus the button width at y 0 pins the back button to the top-right corner.
		mBackButton.position = new Vector3(Screen.width - mBackButton.width,0,0);
		mBackButton.onTouchUpInside += OnBackPressed;
		
		mTitle = GetToolkitByFilename("Header_SelectAnOpponent.png").addSprite("Header_SelectAnOpponent.png", 0, 0);
		
		mTitle.positionFromTopLeft(0,0);
		// Read together with the reverse call in Hide, this fades the title in from alpha 0 to 1
		// over one second.
		mTitle.alphaFromTo(1f,0,1,Sinusoidal.easeOut);
		
		mCenterBrosef = GetToolkitByFilename("InfoArea_WithText.png").addSprite("InfoArea_WithText.png",0,0);
		mCenterBrosef.centerize();
		mCenterBrosef.position = new Vector3(Screen.width/2,-Screen.height/2,0);

		mCenterBrosef.alphaFromTo(1f,0f,1,Sinusoidal.easeOut);
		
		
		UIToolkit tk = GetToolkitByFilename("InfoArea_WithText.png");
		
		// Negative so that each following row lands below the previous one; with hdMultiplier 2
		// the rows are 34 units apart.
		float margin = -17 * UI.instance.hdMultiplier;
		
		// Top rows start 12 units below the panel's top edge, both columns sit 10 units outside
		// its side edges, and the lower group starts 22 units below its centre. With the panel at
		// y -320, height 200 and multiplier 1, topStatY is -320 + 100 - 12 = -208.
		float topStatY = mCenterBrosef.position.y + mCenterBrosef.height/2 - 12 * UI.instance.hdMultiplier;
		float leftStatX =  mCenterBrosef.position.x - mCenterBrosef.width/2 - 10 * UI.instance.hdMultiplier;
		float rightStatX = mCenterBrosef.position.x + mCenterBrosef.width/2 + 10 * UI.instance.hdMultiplier;
		float botStatY = mCenterBrosef.position.y - 22 * UI.instance.hdMultiplier;
		
		
		mLeftName = Fonts.GETTEXTBLOCK(tk,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.MiddleLeft,TextAlignment.Left,20);
		mLeftName.position = new Vector3( 14 * UI.instance.hdMultiplier, -Screen.height+40 * UI.instance.hdMultiplier,0);
		// A single space keeps the block empty until the leftName setter writes a real name.
		mLeftName.client.GetComponent<TextMesh>().text = " ";
		
		mRightName = Fonts.GETTEXTBLOCK(tk,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.MiddleRight,TextAlignment.Right,20);
		mRightName.position = new Vector3(Screen.width - 14 * UI.instance.hdMultiplier, -Screen.height+40 * UI.instance.hdMultiplier,0);
		mRightName.client.GetComponent<TextMesh>().text = " ";
		
		mRightRewardIcon = Fonts.GETTEXTBLOCK(tk,"sqrBldCnd",Fonts.COLOR_WHITE,TextAnchor.MiddleRight,TextAlignment.Right,16);
		mRightRewardIcon.position = new Vector3(Screen.width - 84 * UI.instance.hdMultiplier, -Screen.height+20 * UI.instance.hdMultiplier,0);
		mRightRewardIcon.client.GetComponent<TextMesh>().text = "Fight Rewards: ";
		
		mRightRewardAmount = Fonts.GETTEXTBLOCK(tk,"sqrBldCnd",Fonts.COLOR_BRIGHTORANGE,TextAnchor.MiddleRight,TextAlignment.Right,16);
		mRightRewardAmount.position = new Vector3(Screen.width - 14 * UI.instance.hdMultiplier, -Screen.height+20 * UI.instance.hdMultiplier,0);
		// This text stays until the reward setter replaces it.
		mRightRewardAmount.client.GetComponent<TextMesh>().text = "256 X-Credits";
	
		
		
		mLeftBar = GetToolkitByFilename("NameTag.png").addSprite("NameTag.png",0,0);
		// The tag sits 8 units left of the name and is raised by half its own height so it lies
		// behind the text.
		mLeftBar.position = mLeftName.position + new Vector3(-8 * UI.instance.hdMultiplier, mLeftBar.height/2,0);
		
		mRightBar = GetToolkitByFilename("NameTag.png").addSprite("NameTag.png",0,0);
		// Both tags come from the same NameTag.png, so reusing mLeftBar's height gives the same
		// vertical offset.
		mRightBar.position = mRightName.position + new Vector3(4 * UI.instance.hdMultiplier, mLeftBar.height/2,0);
		
		//Line1
		mLeftStamina = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftStamina .position = new Vector3(leftStatX,topStatY,0);
		mLeftStamina .client.GetComponent<TextMesh>().text = "99";
		
		mLeftStrength = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftStrength .position = mLeftStamina.position + new Vector3(0,margin,0);
		mLeftStrength .client.GetComponent<TextMesh>().text = "99";
		
		mLeftPunching	= Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftPunching.position = mLeftStrength.position + new Vector3(0,margin,0);;
		mLeftPunching.client.GetComponent<TextMesh>().text = "99";
		
		mLeftKicking = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftKicking.position = mLeftPunching.position + new Vector3(0,margin,0);;
		mLeftKicking.client.GetComponent<TextMesh>().text = "99";
		
		mLeftMental = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftMental.position = mLeftKicking.position + new Vector3(0,margin,0);;
		mLeftMental.client.GetComponent<TextMesh>().text = "99";
		
		mLeftStatCount = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);		
		mLeftStatCount.position = mLeftMental.position + new Vector3(0,margin,0);
		mLeftStatCount.client.GetComponent<TextMesh>().text = "99";		
		
		//Line 2
		mLeftLevel = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftLevel .position = new Vector3(leftStatX,botStatY,0);
		mLeftLevel .client.GetComponent<TextMesh>().text = "5";
		
		mLeftWins = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftWins .position = mLeftLevel.position + new Vector3(0,margin,0);
		mLeftWins .client.GetComponent<TextMesh>().text = "5";
		
		mLeftLosses	= Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftLosses.position = mLeftWins.position + new Vector3(0,margin,0);;
		mLeftLosses.client.GetComponent<TextMesh>().text = "5";
		
		mLeftXP = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperRight,TextAlignment.Right,10);
		mLeftXP.position = mLeftLosses.position + new Vector3(0,margin,0);;
		mLeftXP.client.GetComponent<TextMesh>().text = "5";	
		
		
		//RIGHT
		mRightStamina = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightStamina .position = new Vector3(rightStatX,topStatY,0);
		mRightStamina .client.GetComponent<TextMesh>().text = "99";
		
		mRightStrength = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightStrength .position = mRightStamina.position + new Vector3(0,margin,0);
		mRightStrength .client.GetComponent<TextMesh>().text = "99";
		
		mRightPunching	= Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightPunching.position = mRightStrength.position + new Vector3(0,margin,0);;
		mRightPunching.client.GetComponent<TextMesh>().text = "99";
		
		mRightKicking = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightKicking.position = mRightPunching.position + new Vector3(0,margin,0);;
		mRightKicking.client.GetComponent<TextMesh>().text = "99";
		
		mRightMental = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightMental.position = mRightKicking.position + new Vector3(0,margin,0);;
		mRightMental.client.GetComponent<TextMesh>().text = "99";
		
		mRightStatCount = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);		
		mRightStatCount.position = mRightMental.position + new Vector3(0,margin,0);
		mRightStatCount.client.GetComponent<TextMesh>().text = "99";		
		
		//Line 2
		mRightLevel = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightLevel .position = new Vector3(rightStatX,botStatY,0);
		mRightLevel .client.GetComponent<TextMesh>().text = "5";
		
		mRightWins = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightWins .position = mRightLevel.position + new Vector3(0,margin,0);
		mRightWins .client.GetComponent<TextMesh>().text = "5";
		
		mRightLosses	= Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightLosses.position = mRightWins.position + new Vector3(0,margin,0);;
		mRightLosses.client.GetComponent<TextMesh>().text = "5";
		
		mRightXP = Fonts.GETTEXTBLOCK(tk,"sqrRoman",Fonts.COLOR_WHITE,TextAnchor.UpperLeft,TextAlignment.Left,10);
		mRightXP.position = mRightLosses.position + new Vector3(0,margin,0);;
		mRightXP.client.GetComponent<TextMesh>().text = "5";	
		
		
		
		// Fits the panel and fight button into the height left under the title. With Screen.height
		// 480, a title of 60, a panel of 400 and a button of 80, the scale is 420/480 = 0.875.
		float fullHeight = mCenterBrosef.height + mFightNowButton.height;
		float mElementScale = (Screen.height - mTitle.height)/fullHeight;
		
		// The cap means the group only ever shrinks on short screens and never grows on tall ones.
		if(mElementScale > 1)
		{
			mElementScale = 1;	
		}
		
		
		
		mTonsOfInfoParent = new UIObject();
		mMasterParent = new UIObject();
		
		
		
		mTonsOfInfoParent.position = new Vector3(Screen.width/2f,mCenterBrosef.position.y - mCenterBrosef.height/2,1);
		// Putting the master parent at the fight button's position makes the later scaling shrink
		// everything toward the button.
		mMasterParent.position = new Vector3(mFightNowButton.position.x,mFightNowButton.position.y,1);
		
		// Only the panel and stat blocks join this group; the names, tags, reward text, title and
		// back button keep their own scale and position.
		mCenterBrosef.parentUIObject = mTonsOfInfoParent;
		mLeftStamina.parentUIObject = mTonsOfInfoParent;
		mLeftStrength.parentUIObject = mTonsOfInfoParent;
		mLeftPunching.parentUIObject = mTonsOfInfoParent;
		mLeftKicking.parentUIObject = mTonsOfInfoParent;
		mLeftMental.parentUIObject = mTonsOfInfoParent;
		mLeftStatCount.parentUIObject = mTonsOfInfoParent;
		mLeftLevel.parentUIObject = mTonsOfInfoParent;
		mLeftWins.parentUIObject = mTonsOfInfoParent;
		mLeftLosses.parentUIObject = mTonsOfInfoParent;
		mLeftXP.parentUIObject = mTonsOfInfoParent;
		mRightStamina.parentUIObject = mTonsOfInfoParent;
		mRightStrength.parentUIObject = mTonsOfInfoParent;
		mRightPunching.parentUIObject = mTonsOfInfoParent;
		mRightKicking.parentUIObject = mTonsOfInfoParent;
		mRightMental.parentUIObject = mTonsOfInfoParent;
		mRightStatCount.parentUIObject = mTonsOfInfoParent;
		mRightLevel.parentUIObject = mTonsOfInfoParent;
		mRightWins.parentUIObject = mTonsOfInfoParent;
		mRightLosses.parentUIObject = mTonsOfInfoParent;
		mRightXP.parentUIObject = mTonsOfInfoParent;
		
		mFightNowButton.parentUIObject = mMasterParent;
		
		mTonsOfInfoParent.localPosition = new Vector3(Screen.width/2f,mFightNowButton.position.y + mFightNowButton.height/3,0);
		mTonsOfInfoParent.parentUIObject = mMasterParent;
		// Applied after every child is attached, so a single scale reaches the button, the panel
		// and all the stat text.
		mMasterParent.localScale = new Vector3(mElementScale,mElementScale,1);
		mCenterBrosef.localScale = new Vector3(1,1,1);
		Debug.Log(mElementScale);
	}
	
	/// <summary>
	/// Wins, losses and the five attributes go in as they are, while totals, level and xp are built
	/// into strings, so totals 312 shows "312/500". The name and reward are not touched here and
	/// need their own properties.
	/// </summary>
	public void SetRightInformationByFighterInfo(XArmPlayersFighter aFighter)
	{
		mRightWins.client.GetComponent<TextMesh>().text = aFighter.wins;
		mRightLosses.client.GetComponent<TextMesh>().text = aFighter.losses;
		mRightStrength.client.GetComponent<TextMesh>().text = aFighter.strength;
		mRightPunching.client.GetComponent<TextMesh>().text = aFighter.punching;
		mRightKicking.client.GetComponent<TextMesh>().text = aFighter.kicking;
		mRightMental.client.GetComponent<TextMesh>().text = aFighter.mental;
		mRightStamina.client.GetComponent<TextMesh>().text = aFighter.stamina;
		mRightStatCount.client.GetComponent<TextMesh>().text = aFighter.totals+"/500";
		mRightLevel.client.GetComponent<TextMesh>().text = aFighter.level+"";
		mRightXP.client.GetComponent<TextMesh>().text = aFighter.xp+"";
	}
	
	/// <summary>
	/// Mirrors SetRightInformationByFighterInfo field for field, but writes the left column.
	/// </summary>
	public void SetLeftInformationByFighterInfo(XArmPlayersFighter aFighter)
	{
		mLeftWins.client.GetComponent<TextMesh>().text = aFighter.wins;
		mLeftLosses.client.GetComponent<TextMesh>().text = aFighter.losses;
		mLeftStrength.client.GetComponent<TextMesh>().text = aFighter.strength;
		mLeftPunching.client.GetComponent<TextMesh>().text = aFighter.punching;
		mLeftKicking.client.GetComponent<TextMesh>().text = aFighter.kicking;
		mLeftMental.client.GetComponent<TextMesh>().text = aFighter.mental;
		mLeftStamina.client.GetComponent<TextMesh>().text = aFighter.stamina;
		mLeftStatCount.client.GetComponent<TextMesh>().text = aFighter.totals+"/500";
		mLeftLevel.client.GetComponent<TextMesh>().text = aFighter.level+"";
		mLeftXP.client.GetComponent<TextMesh>().text = aFighter.xp+"";
	}
	
	/// <summary>
	/// Ignores which button fired; this handler is hooked only to the fight button's
	/// touch-up-inside.
	/// </summary>
	private void OnChoose(UIButton u)
	{
		if(onChoose != null)
			onChoose();
	}
	
	private void OnBackPressed(UIButton u)
	{
		if(onBackPressed != null)
			onBackPressed();
	}

	public XArmBackNextSelector selector
	{
		get{ return mBackNextSelector; }
	}

	/// <summary>
	/// Turns off input on both buttons and the selector but leaves them visible; ShowSelectors
	/// restores exactly these three flags.
	/// </summary>
	public void HideSelectors()
	{
		mFightNowButton.touchEnabled = false;
		mBackButton.touchEnabled = false;
	
		mBackNextSelector.enabled = false;
		
	}

	public void ShowSelectors()
	{
		mFightNowButton.touchEnabled = true;
		mBackButton.touchEnabled = true;

		mBackNextSelector.enabled = true;
	}

	/// <summary>
	/// Text blocks and name tags vanish at once, while the panel fades to 0, the title fades from 1
	/// to 0 over half a second, and both buttons go through Globals.BUTTON_ANIMATEREMOVE. Nothing
	/// in this class reverses these steps, and the inherited Show is empty.
	/// </summary>
	public override void Hide ()
	{
		base.Hide ();
		
		mLeftWins.hidden = true;
		mLeftLosses.hidden = true;
		mLeftStrength.hidden = true;
		mLeftPunching.hidden = true;
		mLeftKicking.hidden = true;
		mLeftMental.hidden = true;
		mLeftStamina.hidden = true;
		mLeftName.hidden = true;
		mLeftStatCount.hidden = true;
		mLeftXP.hidden = true;
		mLeftLevel.hidden = true;
		
		mRightWins.hidden = true;
		mRightLosses.hidden = true;
		mRightStrength.hidden = true;
		mRightPunching.hidden = true;
		mRightKicking.hidden = true;
		mRightMental.hidden = true;
		mRightStamina.hidden = true;
		mRightName.hidden = true;
		mRightStatCount.hidden = true;
		mRightXP.hidden = true;
		mRightLevel.hidden = true;
		
		mLeftBar.hidden = true;
		mRightBar.hidden = true;
		
		mRightRewardIcon.hidden = true;
		mRightRewardAmount.hidden = true;
		
		mCenterBrosef.alphaTo(0.4f,0,Sinusoidal.easeIn);
		
	
		mBackNextSelector.hidden = true;
		
		mTitle.alphaFromTo(0.5f,1,0,Sinusoidal.easeOut);
		
		
		Globals.BUTTON_ANIMATEREMOVE(mFightNowButton);
		Globals.BUTTON_ANIMATEREMOVE(mBackButton);
	}


}
