/*
 * Draws the in-match HUD: health and stamina bars for a left and a right puppet with matching
 * icons, a centered countdown text and a small pause button. All of these are parented to one
 * object that slides into place at the top of the screen. Health changes are animated through
 * SizeBar, which queues SizeUIProgressBar actions on a private ActionsController, so they only
 * advance while Execute is called each step. Stamina changes jump straight to the new fill. Values
 * use a 0 to 100 scale and are divided by 100 for the bars, and a tap on the pause button raises
 * onPaused.
 */
using System.Collections;
using UnityEngine;

public class XArmGameHud : UpdateableObject
{
	public delegate void HudDelegate();
	public event HudDelegate onPaused;
	
	protected ActionsController mActionsController;
	protected UIObject mParent;
	protected UIToolkit mToolkit;
	protected UIProgressBar mLeftPuppetLifeBar;
	protected UIProgressBar mRightPuppetLifeBar;
	protected UIProgressBar mLeftPuppetStaminaBar;
	protected UIProgressBar mRightPuppetStaminaBar;
	protected UISprite mLeftHealthIcon;
	protected UISprite mLeftStaminaIcon;
	protected UISprite mRightHealthIcon;
	protected UISprite mRightStaminaIcon;
	protected UISprite mPausedSprite;
	protected UIButton mPauseButton;
	protected float mLeftPuppetLife;
	protected float mRightPuppetLife;
	protected float mLeftPuppetStamina;
	protected float mRightPuppetStamina;
	protected UIGameObject mTimerText;
	protected int mTime;
	protected UIButton mMiniButton;
	
	public override void Constructor( System.Collections.Hashtable aObject )
	{
		base.Constructor(aObject);
		// Holds the queued bar-fill actions. Only Execute steps it, so the life bars stay still if
		// this object is not executed.
		mActionsController = ScriptableObject.CreateInstance<ActionsController>();
		mToolkit = (UIToolkit)aObject["toolkit"];
		mParent = new UIObject();
		

		string kFrontHealthAtlasName 		= "HPBar_Fill.png";
		string kFrontStaminaAtlasName 		= "StaminaBar_Fill.png";
		string kHealthBackgroundAtlasName 	= "HPBarLeft_BG.png";
		string kStaminaBackgroundAtlasName 	= "StaminaBarLeft_BG.png";	
		
		// Spacing scales with hdMultiplier, so with a multiplier of 2 the bars sit 36 units to
		// either side of center.
		float kGap = 18 * UI.instance.hdMultiplier;
		
		float kBarGap = 5 * UI.instance.hdMultiplier;
		int kCenterPoint = 1 * UI.instance.hdMultiplier;;
		
		mLeftPuppetLife = 0;
		mRightPuppetLife = 0;
		mLeftPuppetStamina = 0;
		mRightPuppetStamina = 0;
		
		mMiniButton = UIButton.create(mToolkit, "TabToPuase.png", "TabToPuase.png", 0, 0);
		mMiniButton.centerize();
		mMiniButton.parentUIObject = mParent;
		mMiniButton.onTouchUpInside += OnPausePressed;
		mMiniButton.localPosition = new Vector3(0, -40 * UI.instance.hdMultiplier, 0);
		// Widens the touch area around the small pause graphic by 30 on each edge.
		mMiniButton.normalTouchOffsets = new UIEdgeOffsets(30);
		
		
		mLeftPuppetLifeBar = UIProgressBar.create(mToolkit, kFrontHealthAtlasName, kHealthBackgroundAtlasName,kCenterPoint, kCenterPoint, 0, 0);
		mLeftPuppetLifeBar.parentUIObject = mParent;
		// The left bars sit kGap to the left of center, with a negative x scale flipping them
		// horizontally.
		mLeftPuppetLifeBar.localPosition = new Vector3(-kGap, 0, 3);
		mLeftPuppetLifeBar.value = 0.1f;
		mLeftPuppetLifeBar.localScale = new Vector3(-1, 1, -1);
		
		mLeftPuppetStaminaBar = UIProgressBar.create(mToolkit, kFrontStaminaAtlasName, kStaminaBackgroundAtlasName, kCenterPoint, kCenterPoint, 0, 0);
		mLeftPuppetStaminaBar.parentUIObject = mParent;
		// Each stamina bar sits one life-bar height plus kBarGap below its life bar.
		mLeftPuppetStaminaBar.localPosition = new Vector3(-kGap, -mLeftPuppetLifeBar.height - kBarGap, 3);
		mLeftPuppetStaminaBar.value = 0.1f;
		mLeftPuppetStaminaBar.localScale = new Vector3(-1, 1, -1);
		
		mRightPuppetLifeBar = UIProgressBar.create(mToolkit, kFrontHealthAtlasName, kHealthBackgroundAtlasName, kCenterPoint, kCenterPoint, 0, 0);
		mRightPuppetLifeBar.parentUIObject = mParent;
		mRightPuppetLifeBar.localPosition = new Vector3(kGap, 0, 3);
		mRightPuppetLifeBar.value = 0.1f;
		mRightPuppetLifeBar.eulerAngles = new Vector3(0, 180, 0);
		mRightPuppetLifeBar.localScale = new Vector3(-1, 1, 1);
		
		mRightPuppetStaminaBar = UIProgressBar.create(mToolkit, kFrontStaminaAtlasName, kStaminaBackgroundAtlasName, kCenterPoint, kCenterPoint, 0, 0);
		mRightPuppetStaminaBar.parentUIObject = mParent;
		mRightPuppetStaminaBar.localPosition = new Vector3(kGap, -mRightPuppetLifeBar.height - kBarGap, 3);
		mRightPuppetStaminaBar.value = 0.1f;
		mRightPuppetStaminaBar.eulerAngles = new Vector3(0, 180, 0);
		mRightPuppetStaminaBar.localScale = new Vector3(-1, 1, 1);
		
		
		
		// Icons sit just past the outer end of the bars, at bar width plus kGap plus 2 units from
		// center. The left icons also subtract their own width, so their edge, not their origin,
		// lands at that offset.
		float iconOffsetX = mRightPuppetLifeBar.width + kGap + 2 * UI.instance.hdMultiplier;
		
		
		
		mLeftHealthIcon = mToolkit.addSprite("Icon_Health.png", 0, 0);
		mLeftHealthIcon.parentUIObject = mParent;
		// Icon y is read from the bar's position while the parent is still unmoved, because the
		// parent is positioned only at the end of the constructor.
		mLeftHealthIcon.localPosition = new Vector3(-iconOffsetX - mLeftHealthIcon.width, mLeftPuppetLifeBar.position.y, 1);
		
		mLeftStaminaIcon = mToolkit.addSprite("Icon_Stamina.png", 0, 0);
		mLeftStaminaIcon.parentUIObject = mParent;
		mLeftStaminaIcon.localPosition = new Vector3(-iconOffsetX - mLeftStaminaIcon.width, mLeftPuppetStaminaBar.position.y, 1);
		
		mRightHealthIcon = mToolkit.addSprite("Icon_Health.png", 0, 0);
		mRightHealthIcon.parentUIObject = mParent;
		mRightHealthIcon.localPosition = new Vector3(iconOffsetX, mRightPuppetLifeBar.position.y, 1);
		
		mRightStaminaIcon = mToolkit.addSprite("Icon_Stamina.png", 0, 0);
		mRightStaminaIcon.parentUIObject = mParent;
		mRightStaminaIcon.localPosition = new Vector3(iconOffsetX, mRightPuppetStaminaBar.position.y, 1);
		
		mTimerText = Fonts.GETTEXTBLOCK(mToolkit, "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.MiddleCenter, TextAlignment.Center, 32);
		mTimerText.position = new Vector3(0, -14 * UI.instance.hdMultiplier, 0);
		mTimerText.parentUIObject = mParent;
		
		// The final spot is the top center of the screen. positionFrom then animates the parent
		// from a y of 50 units (times hdMultiplier) down to that spot over one second.
		mParent.position = new Vector3(Screen.width/2, -5 * UI.instance.hdMultiplier, 0);
			
		mParent.positionFrom(1.0f, new Vector3(Screen.width/2, 50 * UI.instance.hdMultiplier, 0), Easing.Sinusoidal.easeOut);
	}
	
	/// <summary>
	/// Hides or shows every bar and icon, the timer text and the pause button together.
	/// </summary>
	public void Hidden(bool aBool)
	{
		mLeftPuppetLifeBar.hidden = aBool;
		mRightPuppetLifeBar.hidden = aBool;
		mLeftPuppetStaminaBar.hidden = aBool;
		mRightPuppetStaminaBar.hidden = aBool;
		mLeftStaminaIcon.hidden = aBool;
		mLeftHealthIcon.hidden = aBool;
		mTimerText.hidden = aBool;
		mRightHealthIcon.hidden = aBool;
		mRightStaminaIcon.hidden = aBool;
		mMiniButton.hidden = aBool;
	}
	
	public int timeLeft
	{
		get { return mTime; }
		set {
			mTime = value;
			// Negative times are clamped, so a value of -3 is stored and shown as "0".
			if (mTime < 0)
				mTime = 0;
			mTimerText.client.gameObject.GetComponent<TextMesh>().text = mTime.ToString();
		}
	}
	
	public float leftPuppetLife 
	{ 
		get { return mLeftPuppetLife; }
		set { mLeftPuppetLife = value;
			// Animated rather than set directly: a value of 75 queues a fill from the bar's
			// current value to 0.75.
			SizeBar(mLeftPuppetLifeBar, mLeftPuppetLife);
		}
	}
	
	
	public float rightPuppetLife 
	{ 
		get { return mRightPuppetLife; }
		set { mRightPuppetLife = value;
			SizeBar(mRightPuppetLifeBar, mRightPuppetLife);
		}
	}
	
			
	
	public float leftPuppetStamina 
	{ 
		get { return mLeftPuppetStamina; }
		set { mLeftPuppetStamina = value;
			// Set at once with no animation, so a value of 40 fills the bar to 0.4.
			mLeftPuppetStaminaBar.value = mLeftPuppetStamina / 100.0f;
		}
	}
	
		public void BlinkLeftStamina()
	{
		// Fades the bar's color from gray to red over 1.3 seconds and, with autoreverse, back
		// again.
		UIAnimation anim = mLeftPuppetStaminaBar.colorFromTo(1.3f, Color.gray, Color.red, Easing.Sinusoidal.easeInOut);
		anim.autoreverse = true;
	}
	
	public void BlinkRightStamina()
	{
		UIAnimation anim = mRightPuppetStaminaBar.colorFromTo(1.3f, Color.gray, Color.red, Easing.Sinusoidal.easeInOut);
		anim.autoreverse = true;
	}
	
	public float rightPuppetStamina 
	{ 
		get { return mRightPuppetStamina; }
		set { mRightPuppetStamina = value;
			mRightPuppetStaminaBar.value = mRightPuppetStamina / 100.0f;
		}
	}
	
	protected void SizeBar(UIProgressBar aBar, float aEnd)
	{
		SizeUIProgressBar sizeAction = ScriptableObject.CreateInstance<SizeUIProgressBar>();
		// Start is read from the bar's value at call time, and end is aEnd divided by 100. Each
		// call adds a separate action to the controller.
		sizeAction.Constructor(new Hashtable{ {"bar", aBar}, {"start", aBar.value}, {"end", aEnd/100.0f}, {"speed", 0.1f} });

		mActionsController.AddAction(sizeAction, true);
	}
	
	
	public override void Execute (int aStep) 
	{
		// Steps the queued bar actions before the base update.
		mActionsController.Execute(aStep);
		
		base.Execute(aStep);
	}
	
void OnPausePressed(UIButton u)
{
	if (onPaused != null)
		onPaused();
}
	
}
