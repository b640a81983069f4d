/*
 * Runs the arm-wrestle pin phase between an offense and a defense puppet. Enter aims the follow
 * camera at the offense wrist, puts both puppets into their pin states, scores each side's
 * advantage from its stats, builds the pin controls and the two controllers, and starts the shared
 * pin value at a third of the pin animation's length. After a 30-step timer, controller cycles
 * push that value toward the end (offense) or toward zero (defense). Execute steps everything and
 * copies the value into both pin states. Reaching the end completes the pin; reaching zero or
 * running out of steps releases it, and each outcome is recorded on the round and raised as an
 * event.
 */
using System;
using System.Collections;

public class GameplaySubstate_ArmWrestle : GameplaySubstate
{
	public delegate void VoidDelegate();

	protected UnityEngine.Vector3 mLastCamPos;

	protected int mGameTime;

	protected int mMakeItHappenCounter;

	protected int mAintMadeItHappen = 240;

	protected XArmPinState mOffensePinState;

	protected XArmPinState mDefensePinState;

	protected XArmPinControls mControls;

	protected float mCurrentPin;

	protected float mTotalPin;

	protected XArmPuppet mOffensePuppet;

	protected XArmPuppet mDefensePuppet;

	protected float mOffenseAdvantage;

	protected float mDefenseAdvantage;

	protected int mZoomCounter;

	public event VoidDelegate onPinned;

	public event VoidDelegate onReleasePin;

	public override UnityEngine.Vector3 cameraPosition
	{
		get
		{
			// Each read picks a new random offset (x in -1..1, y in 1..2, z fixed) and stores it,
			// and Enter hands that stored value to TargetCamera.
			this.mLastCamPos = new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(1f, 2f), -1.5f);
			return this.mLastCamPos;
		}
	}

	public override UnityEngine.Transform cameraTargetPosition => this.mOffensePuppet.wrist;

	public XArmPuppet offensePuppet
	{
		get
		{
			return this.mOffensePuppet;
		}
		set
		{
			this.mOffensePuppet = value;
			// Also moves the base class's camera target to the new wrist, so value must not be
			// null.
			this.mCameraTargetPosition = this.mOffensePuppet.wrist;
		}
	}

	public XArmPuppet defensePuppet
	{
		get
		{
			return this.mDefensePuppet;
		}
		set
		{
			this.mDefensePuppet = value;
		}
	}

	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		this.mCameraHandHeld = false;
		this.mZoom = 50f;
	}

	public override void Enter()
	{
		base.Enter();
		CameraState_FollowTarget lCamera = this.mGameCamera.TargetCamera(this.cameraTargetPosition, this.mLastCamPos);
		lCamera.positionSpeed = 0.2f;
		lCamera.rotationSpeed = 0.2f;
		lCamera.handheldAmount = new UnityEngine.Vector3(0.3f, 0.02f, 0.1f);
		lCamera.handheldSpeed = new UnityEngine.Vector3(0.02f, 0.1f, -0.05f);
		// The camera starts at zoom 40, and Execute then narrows it step by step.
		lCamera.zoom = this.mZoom - 10f;
		this.mZoomCounter = 0;
		this.mMakeItHappenCounter = 0;
		this.mDefensePuppet.animationSpeed = 1f;
		this.mOffensePuppet.animationSpeed = 1f;
		this.mOffensePuppet.Command("resetState");
		this.mDefensePuppet.Command("resetState");
		this.mOffensePuppet.Command("pinOffense");
		this.mDefensePuppet.Command("pinDefense");
		this.mDefensePuppet.animationSpeed = 1f;
		this.mOffensePuppet.animationSpeed = 1f;
		// For example, mental 100, strength 200, health 200, stamina 200 and level 10 give
		// (50+200+200+200+100)/980 ≈ 0.77.
		this.mOffenseAdvantage = (this.mOffensePuppet.mental / 2f + this.mOffensePuppet.strength + this.mOffensePuppet.health + this.mOffensePuppet.stamina + (float)this.mOffensePuppet.fighterInformation.level * 10f) / 980f;
		this.mDefenseAdvantage = (this.mDefensePuppet.mental / 2f + this.mDefensePuppet.strength + this.mDefensePuppet.health + this.mDefensePuppet.stamina + (float)this.mDefensePuppet.fighterInformation.level * 10f) / 980f;
		// These casts rely on the pin commands above having left each puppet in an XArmPinState.
		this.mOffensePinState = (XArmPinState)this.mOffensePuppet.currentState;
		this.mDefensePinState = (XArmPinState)this.mDefensePuppet.currentState;
		this.mControls = UnityEngine.ScriptableObject.CreateInstance<XArmPinControls>();
		this.mControls.Constructor(new Hashtable { { "toolkit", this.GetToolkitByFilename("BTTN_PinL_UP.png") } });
		this.mControls.position = new UnityEngine.Vector3(UnityEngine.Screen.width / 2, -UnityEngine.Screen.height / 2, 0f);
		this.AddControllers();
		this.mTotalPin = this.mOffensePuppet.animation[this.mOffensePinState.stateAnimationName].length;
		// Starting at one third means offense must cover two thirds of the length, while defense
		// needs only one third to release.
		this.mCurrentPin = this.mTotalPin / 3f;
		this.mHud.Hidden(true);
		// Cycle handlers are attached only when this timer exits, so input during the first 30
		// steps does not move the pin.
		TimerAction lTimer = TimerAction.GETTIMER(30, this.mActionsController);
		lTimer.onExit += StartListening;
	}

	/// <summary>
	/// StartListening and StopListening cast the left controller to the player type and the right
	/// one to the AI type, so an override must create those same types.
	/// </summary>
	protected virtual void AddControllers()
	{
		this.mLeftPuppetController = UnityEngine.ScriptableObject.CreateInstance<XArmPlayer_PinController>();
		this.mLeftPuppetController.Constructor(new Hashtable { { "controls", this.mControls }, { "puppet", this.mLeftPuppet }, { "opponent", this.mRightPuppet } });
		this.mRightPuppetController = UnityEngine.ScriptableObject.CreateInstance<XArmAI_PinController>();
		this.mRightPuppetController.Constructor(new Hashtable { { "puppet", this.mRightPuppet }, { "opponent", this.mLeftPuppet } });
	}

	private void StartListening(IUpdateable u)
	{
		// Whichever side holds the offense puppet pushes the pin forward, and the other pulls it
		// back.
		if (this.mLeftPuppet == this.mOffensePuppet)
		{
			((XArmPlayer_PinController)this.mLeftPuppetController).onCycle += OnOffenseCycle;
			((XArmAI_PinController)this.mRightPuppetController).onCycle += OnDefenseCycle;
		}
		else
		{
			((XArmPlayer_PinController)this.mLeftPuppetController).onCycle += OnDefenseCycle;
			((XArmAI_PinController)this.mRightPuppetController).onCycle += OnOffenseCycle;
		}
	}

	private void StopListening(IUpdateable u)
	{
		if (this.mLeftPuppet == this.mOffensePuppet)
		{
			((XArmPlayer_PinController)this.mLeftPuppetController).onCycle -= OnOffenseCycle;
			((XArmAI_PinController)this.mRightPuppetController).onCycle -= OnDefenseCycle;
		}
		else
		{
			((XArmPlayer_PinController)this.mLeftPuppetController).onCycle -= OnDefenseCycle;
			((XArmAI_PinController)this.mRightPuppetController).onCycle -= OnOffenseCycle;
		}
	}

	private void OnOffenseCycle()
	{
		// With total 3 and current 2.95, 3.05 is not below 3, so the pin completes; otherwise each
		// cycle adds 0.1 plus advantage/1.3.
		if (this.mCurrentPin + 0.1f < this.mTotalPin)
		{
			this.mCurrentPin += 0.1f + this.mOffenseAdvantage / 1.3f;
			// Fades the grit overlay over 0.1 toward the pin fraction.
			this.mGrit.alphaTo(0.1f, this.mCurrentPin / this.mTotalPin, Easing.Sinusoidal.easeIn);
		}
		else
		{
			this.CompletePin();
		}
	}

	private void OnDefenseCycle()
	{
		if (this.mCurrentPin - 0.1f > 0f)
		{
			// Defense subtracts its full advantage, while offense's advantage is divided by 1.3.
			this.mCurrentPin -= 0.1f + this.mDefenseAdvantage;
			this.mGrit.alphaTo(0.1f, this.mCurrentPin / this.mTotalPin, Easing.Sinusoidal.easeIn);
		}
		else
		{
			UnityEngine.Debug.Log("Released!");
			this.ReleasePin();
		}
	}

	public override void Exit()
	{
		base.Exit();
		if (this.mControls)
		{
			this.mControls.DestroyObject();
		}
		this.mControls = null;
		// Removing handlers that were never attached, as when Exit comes before the timer fires,
		// has no effect.
		this.StopListening(null);
		// This also drops the start timer if it has not fired yet.
		this.mActionsController.RemoveAllActions();
		this.mLeftPuppetController.DestroyObject();
		this.mRightPuppetController.DestroyObject();
	}

	public override void Execute(int aStep)
	{
		this.mZoomCounter++;
		// Every 21 steps the zoom drops by 3 while above 30, so from 40 it goes 37, 34, 31, 28 and
		// stays there.
		if (this.mZoomCounter > 20)
		{
			this.mZoomCounter = 0;
			CameraState_FollowTarget lCameraState = (CameraState_FollowTarget)this.mGameCamera.currentState;
			if (lCameraState.zoom > 30f)
			{
				lCameraState.zoom -= 3f;
			}
		}
		this.mLeftPuppetController.Execute(aStep);
		this.mRightPuppetController.Execute(aStep);
		this.mLeftPuppet.Execute(aStep);
		this.mRightPuppet.Execute(aStep);
		// Both puppets tire by 0.1 each step, whoever is winning.
		this.mLeftPuppet.stamina -= 0.1f;
		this.mRightPuppet.stamina -= 0.1f;
		this.mGameCamera.Execute(aStep);
		this.mWristTarget.Execute(aStep);
		if (this.mControls)
		{
			this.mControls.setPercentage = this.mCurrentPin / this.mTotalPin;
		}
		this.PositionWristTarget();
		float lDifference = 0f;
		// lDifference is zero, so both pin states receive the same value.
		this.mOffensePinState.frameOffset = this.mCurrentPin + lDifference;
		this.mDefensePinState.frameOffset = this.mCurrentPin + lDifference;
		this.OnMakeItHappen();
	}

	protected virtual void OnMakeItHappen()
	{
		this.mMakeItHappenCounter++;
		// The counter is not reset on release, so from the 241st step on ReleasePin runs every
		// step.
		if (this.mMakeItHappenCounter > this.mAintMadeItHappen)
		{
			this.ReleasePin();
		}
	}

	private void ReleasePin()
	{
		this.PlayFailSound();
		// Both fails and successes are recorded against the offense fighter.
		this.mRound.AddPinFail(this.offensePuppet.fighterInformation);
		if (this.onReleasePin != null)
		{
			this.onReleasePin();
		}
	}

	private void CompletePin()
	{
		// Completing a pin costs the defense 60 stamina and 10 health, and the offense 40 stamina.
		this.mDefensePuppet.stamina -= 60f;
		this.mDefensePuppet.health -= 10f;
		this.mOffensePuppet.stamina -= 40f;
		this.PlaySuccessSound();
		this.mRound.AddPinSuccess(this.offensePuppet.fighterInformation);
		if (this.onPinned != null)
		{
			this.onPinned();
		}
	}

	protected virtual void PlaySuccessSound()
	{
		XArmGameplaySoundManager.SOUND_PLAYRANDOMPINNEDSOUND();
	}

	protected virtual void PlayFailSound()
	{
		// Range(0, 100) yields 0..99, so 59 of the 100 values play the reversal sound.
		if (UnityEngine.Random.Range(0, 100) > 40)
		{
			XArmGameplaySoundManager.SOUND_PLAYRANDOMREVERSALSOUND();
		}
	}

	public override void DestroyObject()
	{
		base.DestroyObject();
		// These null checks cover the case where Enter never created the controllers or controls.
		if (this.mLeftPuppetController)
		{
			this.mLeftPuppetController.DestroyObject();
		}
		if (this.mRightPuppetController)
		{
			this.mRightPuppetController.DestroyObject();
		}
		if (this.mControls)
		{
			this.mControls.DestroyObject();
		}
		this.mLeftPuppetController = null;
		this.mRightPuppetController = null;
		this.mControls = null;
	}
}
