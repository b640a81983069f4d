/*
 * Draws five labelled stat bars (stamina, strength, punching, kicking and a fifth backed by the
 * mental fields but labelled "Pinning") in one vertical column, plus a running total out of 500.
 * Constructor builds every bar and text and parents them to one root object, so the hidden setter
 * can show or hide everything at once by scaling that root. Each stat setter updates the number
 * text at once, queues a SizeUIProgressBar action on mActionsController to animate the bar, and
 * refreshes the total. Those animations only advance when Execute is called each step.
 * AddSecondBlocks optionally adds a second column of numbers that SetSecondBlocksText later fills.
 */
using UnityEngine;
using System.Collections;

public class XArmFiveBarView : XArmUIObject
{
	/// <summary>
	/// Each bar owns its label, amount text and optional second amount text as children, so moving
	/// or resizing a bar carries its texts with it.
	/// </summary>
	protected UIProgressBar mStaminaBar;
	protected UIProgressBar mStrengthBar;
	protected UIProgressBar mPunchingBar;
	protected UIProgressBar mKickingBar;
	protected UIProgressBar mMentalBar;
	
	protected UIGameObject mStaminaText;
	protected UIGameObject mStrengthText;
	protected UIGameObject mPunchingText;
	protected UIGameObject mKickingText;
	protected UIGameObject mMentalText;

	protected UIGameObject mStaminaAmountText;
	protected UIGameObject mStrengthAmountText;
	protected UIGameObject mPunchingAmountText;
	protected UIGameObject mKickingAmountText;
	protected UIGameObject mMentalAmountText;
	
	/// <summary>
	/// These stay null until AddSecondBlocks runs; DestroyObject checks only mStaminaAmountText2 to
	/// decide whether all five exist.
	/// </summary>
	protected UIGameObject mStaminaAmountText2;
	protected UIGameObject mStrengthAmountText2;
	protected UIGameObject mPunchingAmountText2;
	protected UIGameObject mKickingAmountText2;
	protected UIGameObject mMentalAmountText2;
	protected UIGameObject mStatCountText;
	protected UIGameObject mTotalsText;
	
	/// <summary>
	/// Stats are on a 0 to 100 scale: the setters divide by 100 for the bar value (40 gives 0.4),
	/// and five stats of at most 100 give the "/500" total.
	/// </summary>
	protected float mStamina;
	protected float mStrength;
	protected float mPunching;
	protected float mKicking;
	protected float mMental;
	/// <summary>
	/// Passed as "speed" to every size animation that the stat setters queue.
	/// </summary>
	protected float mBarSizeSpeed = 0.02f;
	
	protected bool mDestroyed;
	
	public override void DestroyObject()
	{
		// Without this guard a second call would call destroy on texts already set to null and
		// throw a NullReferenceException.
		if(!mDestroyed)
		{
			mStaminaBar.destroy();
			mStrengthBar.destroy();
			mPunchingBar.destroy();
			mKickingBar.destroy();
			mMentalBar.destroy();
			
			mStaminaText.destroy();
			mStrengthText.destroy();
			mPunchingText.destroy();
			mKickingText.destroy();
			mMentalText.destroy();
			mStaminaAmountText.destroy();
			mStrengthAmountText.destroy();
			mPunchingAmountText.destroy();
			mKickingAmountText.destroy();
			mMentalAmountText.destroy();
			if(mStaminaAmountText2 != null)
			{
				mStaminaAmountText2.destroy();
				mStrengthAmountText2.destroy();
				mPunchingAmountText2.destroy();
				mKickingAmountText2.destroy();
				mMentalAmountText2.destroy();
			}
			mStatCountText.destroy();
			mTotalsText.destroy();
			
			
			mStaminaText = null;
			mStrengthText = null;
			mPunchingText = null;
			mKickingText = null;
			mMentalText = null;
			mStaminaAmountText = null;
			mStrengthAmountText = null;
			mPunchingAmountText = null;
			mKickingAmountText = null;
			mMentalAmountText = null;
			// The second-column fields are cleared even when they were never created, which does
			// no harm.
			mStaminaAmountText2 = null;
			mStrengthAmountText2 = null;
			mPunchingAmountText2 = null;
			mKickingAmountText2 = null;
			mMentalAmountText2 = null;
			mStatCountText = null;
			mTotalsText = null;
			
			mDestroyed = true;
		}
		// Runs on every call, including repeats after the guard has skipped the local cleanup.
		base.DestroyObject();
	}
	
	
	/// <summary>
	/// Expects "toolkit" as a UIToolkit and "bar" and "border" as sprite names in aObject; a wrong
	/// type makes the casts throw.
	/// </summary>
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		mStamina = 0;
		mStrength = 0;
		mPunching = 0;
		mKicking = 0;
		mMental = 0;
		
		mToolkit = (UIToolkit)aObject["toolkit"];
		string barBackgroundGraphic = (string)aObject["bar"];
		string barBorderGraphic = (string)aObject["border"];
		
		// offset is a y cursor that moves down by one bar height plus rightMargin per row.
		float offset = 0f;
		float rightMargin = 10f*UI.instance.hdMultiplier;
		//LEFT TEXT TO THE LEFT
		float horizontal_position_left_hand_text = -66*UI.instance.hdMultiplier;
		
		//number text
		float horizontalspace_amount_text = 1*UI.instance.hdMultiplier;
		float verticaloffset_amount_text = -2 *UI.instance.hdMultiplier;
		
		mParent = new UIObject();
		
		//STAMINA
		mStaminaBar = UIProgressBar.create(mToolkit,barBackgroundGraphic,barBorderGraphic,0,0,0,0);
		mStaminaText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_ORANGE,TextAnchor.MiddleLeft,
			TextAlignment.Left,14);
		mStaminaText.client.GetComponent<TextMesh>().text = "Stamina";
		mStaminaText.parentUIObject = mStaminaBar;
		// The negative x puts the label to the left of the bar's origin, and the y shifts it down
		// by half the margin.
		mStaminaText.localPosition = new Vector3(horizontal_position_left_hand_text,-rightMargin/2,0);
		mStaminaBar.parentUIObject = mParent;
		// Only the stamina row moves the cursor both before and after placement. With height 20
		// and margin 10 (hdMultiplier 1), the bars sit at -30, -60, -90, -120 and -150, and offset
		// ends at -180.
		offset -= mStaminaBar.height + rightMargin;
		mStaminaBar.position = new Vector3(0,offset,0);
		mStaminaBar.value = mStamina; //0
		offset -= mStaminaBar.height + rightMargin;
		mStaminaAmountText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
								TextAnchor.MiddleLeft,TextAlignment.Center, 14);
		// Adding string.Empty turns the float into text, so 0 shows as "0" and 7.5 as "7.5".
		mStaminaAmountText.client.GetComponent<TextMesh>().text = mStamina + string.Empty;
		mStaminaAmountText.parentUIObject = mStaminaBar;
		// This places the number just past the bar's right end; the barSize setter recomputes this
		// x whenever the width changes.
		mStaminaAmountText.localPosition = new Vector3(mStaminaBar.width + horizontalspace_amount_text,-rightMargin/2 + verticaloffset_amount_text,0);
		
		
		
		
		
		
		
		//STRENGTH
		mStrengthBar = UIProgressBar.create(mToolkit,barBackgroundGraphic,barBorderGraphic,0,0,0,0);
		mStrengthText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_ORANGE,TextAnchor.MiddleLeft,
			TextAlignment.Left,14);
		mStrengthText.client.GetComponent<TextMesh>().text = "Strength";
		mStrengthText.parentUIObject = mStrengthBar;
		mStrengthText.localPosition = new Vector3(horizontal_position_left_hand_text,-rightMargin/2,0);
		mStrengthBar.parentUIObject = mParent;
		mStrengthBar.position = new Vector3(0,offset,0);
		mStrengthBar.value = mStrength; //0
		// Every row steps by the stamina bar's height, so all rows assume the stamina bar's
		// height.
		offset -= mStaminaBar.height + rightMargin;
	
		mStrengthAmountText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
								TextAnchor.MiddleLeft,TextAlignment.Center, 14);
		mStrengthAmountText.client.GetComponent<TextMesh>().text = mStrength + string.Empty;
		mStrengthAmountText.parentUIObject = mStrengthBar;
		mStrengthAmountText.localPosition = new Vector3(mStrengthBar.width + horizontalspace_amount_text,-rightMargin/2 + verticaloffset_amount_text,0);
		
		
		
		
		
		// PUNCHING
		mPunchingBar = UIProgressBar.create(mToolkit,barBackgroundGraphic,barBorderGraphic,0,0,0,0);
		mPunchingText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_ORANGE,TextAnchor.MiddleLeft,
			TextAlignment.Left,14);
		mPunchingText.client.GetComponent<TextMesh>().text = "Punching";
		mPunchingText.parentUIObject = mPunchingBar;
		mPunchingText.localPosition = new Vector3(horizontal_position_left_hand_text,-rightMargin/2,0);
		mPunchingBar.parentUIObject = mParent;
		mPunchingBar.position = new Vector3(0,offset,0);
		mPunchingBar.value = mPunching; //0
		offset -= mStaminaBar.height + rightMargin;
		mPunchingAmountText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
								TextAnchor.MiddleLeft,TextAlignment.Center, 14);
		mPunchingAmountText.client.GetComponent<TextMesh>().text = mPunching + string.Empty;
		mPunchingAmountText.parentUIObject = mPunchingBar;
		mPunchingAmountText.localPosition = new Vector3(mPunchingBar.width + horizontalspace_amount_text,-rightMargin/2+ verticaloffset_amount_text,0);
		
		
		
		
		
		
		//KICKING
		mKickingBar = UIProgressBar.create(mToolkit,barBackgroundGraphic,barBorderGraphic,0,0,0,0);
		mKickingText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_ORANGE,TextAnchor.MiddleLeft,
			TextAlignment.Left,14);
		mKickingText.client.GetComponent<TextMesh>().text = "Kicking";
		mKickingText.parentUIObject = mKickingBar;
		mKickingText.localPosition = new Vector3(horizontal_position_left_hand_text,-rightMargin/2,0);
		mKickingBar.parentUIObject = mParent;
		mKickingBar.position = new Vector3(0,offset,0);
		mKickingBar.value = mKicking; //0
		offset -= mStaminaBar.height + rightMargin;
		mKickingAmountText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
								TextAnchor.MiddleLeft,TextAlignment.Center, 14);
		mKickingAmountText.client.GetComponent<TextMesh>().text = mKicking + string.Empty;
		mKickingAmountText.parentUIObject = mKickingBar;
		mKickingAmountText.localPosition = new Vector3(mKickingBar.width + horizontalspace_amount_text,-rightMargin/2+ verticaloffset_amount_text,0);
		
		
		
		
		
		
		//MENTAL
		mMentalBar = UIProgressBar.create(mToolkit,barBackgroundGraphic,barBorderGraphic,0,0,0,0);
		mMentalText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_ORANGE,TextAnchor.MiddleLeft,
			TextAlignment.Left,14);
		mMentalText.client.GetComponent<TextMesh>().text = "Pinning";
		mMentalText.parentUIObject = mMentalBar;
		mMentalText.localPosition = new Vector3(horizontal_position_left_hand_text,-rightMargin/2,0);
		mMentalBar.parentUIObject = mParent;
		mMentalBar.position = new Vector3(0,offset,0);
		mMentalBar.value = mMental; //0
		offset -= mStaminaBar.height + rightMargin;
		mMentalAmountText =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
								TextAnchor.MiddleLeft,TextAlignment.Center, 14);
		mMentalAmountText.client.GetComponent<TextMesh>().text = mMental + string.Empty;
		mMentalAmountText.parentUIObject = mMentalBar;
		mMentalAmountText.localPosition = new Vector3(mMentalBar.width + horizontalspace_amount_text,-rightMargin/2+ verticaloffset_amount_text,0);
	
	
		//Stat Totals
		mTotalsText = Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_WHITE,
			TextAnchor.LowerRight,TextAlignment.Right, 14);
		// Because + is evaluated left to right, the five floats are summed before "/500" is
		// appended: 10, 20, 30, 40 and 50 give "150/500". Here every stat is still 0, so the text
		// is "0/500".
		mTotalsText.client.GetComponent<TextMesh>().text = mMental + mKicking + mPunching + mStamina + mStrength + "/500";
		// Both total texts hang off the last bar, twice its height below it.
		mTotalsText.parentUIObject = mMentalBar;
		mTotalsText.localPosition = new Vector3(mMentalBar.width + horizontalspace_amount_text
			,-mMentalBar.height*2,5);
		
		mStatCountText = Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",Fonts.COLOR_BRIGHTORANGE,
			TextAnchor.LowerRight,TextAlignment.Right, 14);
		mStatCountText.client.GetComponent<TextMesh>().text = "Stat Count ";
		mStatCountText.parentUIObject = mMentalBar;
		// The label sits 70 units (times hdMultiplier) left of the total and a little further back
		// in z.
		mStatCountText.localPosition = mTotalsText.localPosition + new Vector3(-70,0,5)*(float)UI.instance.hdMultiplier;
		
		
		
		
		
		
		
		mWidth = mStaminaBar.width;
		// mHeight is negative: the final cursor value, such as -180 in the example above.
		mHeight = offset;
		
		// The hidden setter scales mParent, so mParent must already exist by this point.
		hidden = false;
	}
	#region tempstatstuff
	/// <summary>
	/// Adds a second number column in aColor, further right than the first, scaled to 5 times
	/// hdMultiplier, and showing the current stat values.
	/// </summary>
	public void AddSecondBlocks(Color aColor)
	{
		float horizontalspace_amount_text = 10f*UI.instance.hdMultiplier;
 		float rightMargin = 8f*UI.instance.hdMultiplier;
		float verticaloffset_amount_text = -2 *UI.instance.hdMultiplier;
		Vector3 a_scale = new Vector3(5, 5, 1) * UI.instance.hdMultiplier;
		
		//STAMINA
		mStaminaAmountText2 =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",aColor, TextAnchor.MiddleLeft,
			TextAlignment.Left, 14);
		mStaminaAmountText2.client.GetComponent<TextMesh>().text = mStamina + string.Empty;
		mStaminaAmountText2.parentUIObject = mStaminaBar;
		// With hdMultiplier 1 this gives x = bar width + 32 and y = -10/2 - 2 = -7.
		mStaminaAmountText2.localPosition = new Vector3(mStaminaBar.width + rightMargin * 4,-horizontalspace_amount_text/2 + verticaloffset_amount_text, 0);
		mStaminaAmountText2.localScale = a_scale;
		
		//STRENGTH
		mStrengthAmountText2 =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",aColor, TextAnchor.MiddleLeft,
			TextAlignment.Left, 14);
		mStrengthAmountText2.client.GetComponent<TextMesh>().text = mStrength + string.Empty;
		mStrengthAmountText2.parentUIObject = mStrengthBar;
		mStrengthAmountText2.localPosition = new Vector3(mStrengthBar.width  + rightMargin*4,-horizontalspace_amount_text/2 + verticaloffset_amount_text, 0);
		mStrengthAmountText2.localScale = a_scale;
		
		//PUNCHING
		mPunchingAmountText2 =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",aColor, TextAnchor.MiddleLeft,
			TextAlignment.Left, 14);
		mPunchingAmountText2.client.GetComponent<TextMesh>().text = mPunching + string.Empty;
		mPunchingAmountText2.parentUIObject = mPunchingBar;
		mPunchingAmountText2.localPosition = new Vector3(mPunchingBar.width  + rightMargin*4,-horizontalspace_amount_text/2 + verticaloffset_amount_text, 0);
		mPunchingAmountText2.localScale = a_scale;
		
		//KICKING
		mKickingAmountText2 =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",aColor, TextAnchor.MiddleLeft,
			TextAlignment.Left, 14);
		mKickingAmountText2.client.GetComponent<TextMesh>().text = mKicking + string.Empty;
		mKickingAmountText2.parentUIObject = mKickingBar;
		mKickingAmountText2.localPosition = new Vector3(mKickingBar.width + rightMargin*4,-horizontalspace_amount_text/2 + verticaloffset_amount_text, 0);
		mKickingAmountText2.localScale = a_scale;
		
		mMentalAmountText2 =  Fonts.GETTEXTBLOCK(mToolkit,"sqrRoman",aColor, TextAnchor.MiddleLeft,
			TextAlignment.Left, 14);
		mMentalAmountText2.client.GetComponent<TextMesh>().text = mMental + string.Empty;
		mMentalAmountText2.parentUIObject = mMentalBar;
		mMentalAmountText2.localPosition = new Vector3(mMentalBar.width + rightMargin*4,-horizontalspace_amount_text/2 + verticaloffset_amount_text, 0);
		mMentalAmountText2.localScale = a_scale;
		
		
		
	}
	
	/// <summary>
	/// Requires AddSecondBlocks to have run, because the second texts are null until then. The
	/// strings are shown exactly as given, with no formatting.
	/// </summary>
	public void SetSecondBlocksText(string aStamina, string aStrength,
		string aPunching, string aKicking,
		string aMental)
	{
		mStaminaAmountText2.client.GetComponent<TextMesh>().text = aStamina ;
		mStrengthAmountText2.client.GetComponent<TextMesh>().text = aStrength ;
		mPunchingAmountText2.client.GetComponent<TextMesh>().text = aPunching ;
		mKickingAmountText2.client.GetComponent<TextMesh>().text = aKicking ;
		mMentalAmountText2.client.GetComponent<TextMesh>().text = aMental ;
	}
	#endregion
	
	
	/// <summary>
	/// Steps the queued bar-size animations before the base update. Without regular calls the
	/// numbers change but the bars never move.
	/// </summary>
	public override void Execute(int aStep)
	{
		mActionsController.Execute(aStep);
		
		base.Execute(aStep);
	}
	
	public void RemoveBackgrounds()
	{
		// Sets each progress bar's own colour to fully transparent. The fill colour, set through
		// barColor, is separate.
		mStaminaBar.color = new Color(0,0,0,0);
		mStrengthBar.color = new Color(0,0,0,0);
		mPunchingBar.color = new Color(0,0,0,0);
		mMentalBar.color =  new Color(0,0,0,0);
		mKickingBar.color =  new Color(0,0,0,0);
		
	}
	
	public void HideStatsCount()
	{
		mTotalsText.hidden = true;
		mStatCountText.hidden = true;
	}
	
	/// <summary>
	/// The getter reads only the stamina bar and relies on the setter keeping all five widths
	/// equal.
	/// </summary>
	public float barSize{
		get{
			return mStaminaBar.width;
		}
		set{
			// Resizes each bar's width but keeps its current height.
			mStaminaBar.setSize(value, mStaminaBar.height);
			mStrengthBar.setSize(value, mStrengthBar.height);
			mPunchingBar.setSize(value, mPunchingBar.height);
			mMentalBar.setSize(value, mMentalBar.height);
			mKickingBar.setSize(value, mKickingBar.height);
			
			float horizontalspace_amount_text = 1 * UI.instance.hdMultiplier;
			
			// Moves only the first-column numbers to the new right edge, keeping their y and
			// setting z to 0.
			mStaminaAmountText.localPosition 		= new Vector3(mStaminaBar.width + horizontalspace_amount_text, mStaminaAmountText.localPosition.y, 0f);
			mStrengthAmountText.localPosition 	= new Vector3(mStrengthBar.width + horizontalspace_amount_text, mStrengthAmountText.localPosition.y, 0f);
			mPunchingAmountText.localPosition 	= new Vector3(mPunchingBar.width + horizontalspace_amount_text, mPunchingAmountText.localPosition.y, 0f);
			mKickingAmountText.localPosition 	= new Vector3(mKickingBar.width + horizontalspace_amount_text, mKickingAmountText.localPosition.y, 0f);
			mMentalAmountText.localPosition = new Vector3(mMentalBar.width + horizontalspace_amount_text, mMentalAmountText.localPosition.y, 0f);
		}
	}
	
	/// <summary>
	/// Flips all five bars and mirrors the first-column numbers by giving them a negative x scale.
	/// The scale is set to a fixed 5 times hdMultiplier, which replaces any earlier scale.
	/// </summary>
	public void Flipped(bool aBool){
		mStaminaBar.flipped = aBool;
		mStrengthBar.flipped = aBool;
		mPunchingBar.flipped = aBool;
		mKickingBar.flipped = aBool;
		mMentalBar.flipped = aBool;
		
		Vector3 a_scale;
		if(aBool == true){
			a_scale = new Vector3(-5, 5, 5) * UI.instance.hdMultiplier;
		}
		else{
			a_scale = new Vector3(5, 5, 5) * UI.instance.hdMultiplier;
		}
		
		mStaminaAmountText.client.transform.localScale = a_scale;
		mStrengthAmountText.client.transform.localScale = a_scale;
		mPunchingAmountText.client.transform.localScale = a_scale;
		mKickingAmountText.client.transform.localScale = a_scale;
		mMentalAmountText.client.transform.localScale = a_scale;
		
		
	}
	
	/// <summary>
	/// The getter returns the stamina bar's fill colour and relies on the setter keeping all five
	/// the same.
	/// </summary>
	public Color barColor{
		get{
			return mStaminaBar.bar.color;
		}
		
		set{
			mStaminaBar.bar.color = value;
			mStrengthBar.bar.color = value;
			mPunchingBar.bar.color = value;
			mKickingBar.bar.color = value;
			mMentalBar.bar.color = value;
		}
	}
	
	
	
	
	public void DisableNames()
	{
		mStaminaText.hidden = true;
		mStrengthText.hidden = true;
		mPunchingText.hidden = true;
		mKickingText.hidden = true;
		mMentalText.hidden = true;
	}
	
	public void DisableNumbers()
	{
		mStaminaAmountText.hidden = true;
		mStrengthAmountText.hidden = true;
		mPunchingAmountText.hidden = true;
		mKickingAmountText.hidden = true;
		mMentalAmountText.hidden = true;
	}
	
	/// <summary>
	/// Hides labels and numbers; the totals texts are hidden separately by HideStatsCount.
	/// </summary>
	public void DisableText()
	{
		DisableNames();
		DisableNumbers();
	}
	
	/// <summary>
	/// Every stat setter calls this, so the total always reflects the latest values.
	/// </summary>
	public void UpdateTotals()
	{
		mTotalsText.client.GetComponent<TextMesh>().text = mMental + mKicking + mPunching + mStamina + mStrength + "/500";
	}
	
	#region hidden
	/// <summary>
	/// Hiding scales the whole tree under mParent to zero instead of disabling objects; showing
	/// restores a scale of 1.
	/// </summary>
	public override bool hidden {
		get {
			return base.hidden;
		}
		set {
			base.hidden = value;
			
			if(value == true)
			{
					mParent.localScale = new Vector3(0,0,0);
			}
			else{
					mParent.localScale = new Vector3(1,1,1);
			}
		}
	}
	#endregion
	
	#region STAMINA
	/// <summary>
	/// The number updates at once, but the bar animates from its current value to value/100. For
	/// example, 75 animates to 0.75 at speed 0.02. Setting it again mid-animation starts the new
	/// action from wherever the bar is at that moment.
	/// </summary>
	public float stamina{
		get{
			return mStamina;
		}
		
		set{
			mStamina = value;
			mStaminaAmountText.client.GetComponent<TextMesh>().text = mStamina + string.Empty;
		
			//Update the size of the bar
			SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>() ;
			sizeAction.Constructor(new Hashtable(){
				{"bar", mStaminaBar},
				{"start", mStaminaBar.value},
				{"end", mStamina/100f},
				{"speed", mBarSizeSpeed}
			});
			mActionsController.AddAction(sizeAction,true);
			
			UpdateTotals();
		}
	}
	#endregion
	#region STRENGTH
	/// <summary>
	/// Works the same way as stamina, for the strength bar.
	/// </summary>
	public float strength{
		get{
			return mStrength;
		}
		
		set{
			mStrength = value;
			mStrengthAmountText.client.GetComponent<TextMesh>().text = mStrength + string.Empty;
		
			//Update the size of the bar
			SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>() ;
			sizeAction.Constructor(new Hashtable(){
				{"bar", mStrengthBar},
				{"start", mStrengthBar.value},
				{"end", mStrength/100f},
				{"speed", mBarSizeSpeed}
			});
			mActionsController.AddAction(sizeAction,true);
			
			UpdateTotals();
		}
	}
	#endregion
	#region PUNCHING
	/// <summary>
	/// Works the same way as stamina, for the punching bar.
	/// </summary>
	public float punching{
		get{
			return mPunching;
		}
		
		set{
			mPunching = value;
			mPunchingAmountText.client.GetComponent<TextMesh>().text = mPunching + string.Empty;
		
			//Update the size of the bar
			SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>() ;
			sizeAction.Constructor(new Hashtable(){
				{"bar", mPunchingBar},
				{"start", mPunchingBar.value},
				{"end", mPunching/100f},
				{"speed", mBarSizeSpeed}
			});
			mActionsController.AddAction(sizeAction,true);
			
			UpdateTotals();
		}
	}
	#endregion
	#region KICKING
	/// <summary>
	/// Works the same way as stamina, for the kicking bar.
	/// </summary>
	public float kicking{
		get{
			return mKicking;
		}
		
		set{
			mKicking = value;
			mKickingAmountText.client.GetComponent<TextMesh>().text = mKicking + string.Empty;
		
			//Update the size of the bar
			SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>() ;
			sizeAction.Constructor(new Hashtable(){
				{"bar", mKickingBar},
				{"start", mKickingBar.value},
				{"end", mKicking/100f},
				{"speed", mBarSizeSpeed}
			});
			mActionsController.AddAction(sizeAction,true);
			
			UpdateTotals();
		}
	}
	#endregion
	#region MENTAL
	/// <summary>
	/// Works the same way as stamina, for the bar labelled "Pinning".
	/// </summary>
	public float mental{
		get{
			return mMental;
		}
		
		set{
			mMental = value;
			mMentalAmountText.client.GetComponent<TextMesh>().text = mMental + string.Empty;
		
			//Update the size of the bar
			SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>() ;
			sizeAction.Constructor(new Hashtable(){
				{"bar", mMentalBar},
				{"start", mMentalBar.value},
				{"end", mMental/100f},
				{"speed", mBarSizeSpeed}
			});
			mActionsController.AddAction(sizeAction,true);
			
			UpdateTotals();
		}
	}
	#endregion
}
