/*
 * A three-hit collar tie. The frame table holds startup up to attackFrame, the first attack there,
 * startup again up to attackFrame2, the second attack, recovery up to attackFrame3, the third
 * attack, then recovery to step 126. attackFrameAttackData picks among the three by the current
 * step. A hit from the first attack switches the puppet to the collarTieOffensive animation and
 * lengthens the state, and entering resets all three attacks and takes the length from the
 * collarTieAttempt animation.
 */
using UnityEngine;
using System.Collections;

public class XArmCollarTieState : XArmAttackState 
{
	#region Member Variables
	protected string mNextMove = null;
	protected XArmFrame_AttackStandard attack2;
	protected XArmFrame_AttackStandard attack3;
	protected int mAttackFrame1;
	protected int mAttackFrame2;
	protected int mAttackFrame3;
	#endregion	
	
	// Initialization
	public XArmCollarTieState(){}
	
	// VARIABLE ATTACK FRAME DATA
	public override XArmFrame_Attack attackFrameAttackData
	{
		get
		{
			// The first attack covers all frames up to and including attackFrame1, the second those
			// up to and including attackFrame2; later frames report the third attack.
			if(mCurrentFrame <= mAttackFrame1)
			{
				return mAttackFrameData;
			}
			else if(mCurrentFrame <= mAttackFrame2)
			{
				return attack2;
			}
			
			return attack3;
			
		}	
	}
	
	// Constructor, called after construction to pass in paramters
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		// The table is sized from this fixed 126 rather than from the animation, so all three
		// attack frames must be at most 126. Enter later replaces the length with the animation's
		// own.
		mStateAnimationLength = 126;
		
		mFrameData = new FrameData[mStateAnimationLength + 1];
		
		int i = 0;
		mAttackFrame1 = (int)aObject["attackFrame"];
		mAttackFrame2 = (int)aObject["attackFrame2"];
		mAttackFrame3 = (int)aObject["attackFrame3"];
		
		for(i = 0; i < mAttackFrame1; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}
		
		mAttackFrameData = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		mAttackFrameData.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint"]},
			{"priority", (int)aObject["priority"]},
			{"damage", (float)aObject["damage"]},
			{"direction", (int)aObject["direction"]}
		});	
		
		attack2 = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		attack2.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint2"]},
			{"priority", (int)aObject["priority2"]},
			{"damage", (float)aObject["damage2"]},
			{"direction", (int)aObject["direction2"]}
		});
		
		attack3 = ScriptableObject.CreateInstance<XArmFrame_AttackStandard>();
		
		attack3.Constructor(new Hashtable()
		{ 
			{"joint", (Transform)aObject["joint3"]},
			{"priority", (int)aObject["priority3"]},
			{"damage", (float)aObject["damage3"]},
			{"direction", (int)aObject["direction3"]}
		});
		
		
		// The fill loops assume attackFrame < attackFrame2 < attackFrame3; with another order the
		// gaps between the attacks are not filled as laid out above.
		mFrameData[mAttackFrame1] = mAttackFrameData;
		
		for(i = mAttackFrame1 + 1; i < mAttackFrame2; i++)
		{
			mFrameData[i] = XArmFrame_AttackStartup.ATTACKSTARTUP;
		}	
		
		mFrameData[mAttackFrame2] = attack2;
		
		for(i = mAttackFrame2 + 1; i < mAttackFrame3; i++)
		{
			mFrameData[i] = XArmFrame_AttackRecover.ATTACKRECOVER;
		}
		
		mFrameData[mAttackFrame3] = attack3;
		
		for(i = mAttackFrame3 +1; i <= mStateAnimationLength; i++)
		{
			mFrameData[i] = XArmFrame_AttackRecover.ATTACKRECOVER;
		}
		
		// Only the first attack has a hit handler; hits from attack2 and attack3 leave the
		// animation as it is.
		mAttackFrameData.onProcessHit += OnProcessHit;
	}
	
	
	// CALLED WHEN ENTERING STATE
	public override void Enter()
	{
		// Set before calling base.Enter, so the attempt animation's name is already in place
		// during it.
		mStateAnimationName = "collarTieAttempt";
		
		base.Enter();
		
		mAttackFrameData.ResetAttack();
		attack2.ResetAttack();
		attack3.ResetAttack();
		// Recomputed on each entry, because OnProcessHit lengthens it when a hit lands.
		mStateAnimationLength = GetAnimationLength(mStateAnimationName);
		
	
	}
	
	// ON ATTACK HIT
	private void OnProcessHit(XArmFrame_Attack attack)
	{
		// Restores normal playback speed and cuts straight to the offensive animation with no
		// crossfade. The state then lasts that animation plus 18 steps; a 60-step animation gives
		// 78.
		mPuppet.animationSpeed = 1.0f;
		mPuppet.Animate("collarTieOffensive", 0.0f);
		mStateAnimationLength = GetAnimationLength("collarTieOffensive") + 18;
	}
	
}
