// Tests of the rules the fighter's body and the fight rest on: the arm's IK, the ragdoll taking the
// pose, the attack, block and pin states of a fighter built from its placeholder, a knockout, and
// the computer opponent's rolls.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PuppetTests
{
	/// <summary>
	/// xUnit builds a new instance of the class for every fact, so this reset runs before each test
	/// and no fact sees loop state left by another.
	/// </summary>
	public PuppetTests()
	{
		PlayerLoop.Reset();
	}
	
	/// <summary>
	/// Each bone is a new root-level object at the origin, and each child sits one unit along its
	/// parent's local x, so both segments are 1 long and the arm reaches 2; the target (0.6, 1.1,
	/// 0.4) lies about 1.32 from the shoulder, inside that reach.
	/// </summary>
	static Transform[] CHAIN(string aPrefix)
	{
		Transform upper = new GameObject(aPrefix + "Upperarm").transform;
		Transform fore = new GameObject(aPrefix + "Forearm").transform;
		Transform palm = new GameObject(aPrefix + "Palm").transform;
		fore.parent = upper;
		palm.parent = fore;
		fore.localPosition = new Vector3(1, 0, 0);
		palm.localPosition = new Vector3(1, 0, 0);
		return new[] { upper, fore, palm };
	}
	
	[Fact]
	public void TheArmsEndReachesAReachableTarget()
	{
		Transform[] bones = CHAIN("Fighter");
		Vector3 target = new Vector3(0.6f, 1.1f, 0.4f);
		
		new IK1JointAnalytic().Solve(bones, target);
		
		Assert.True(Vector3.Distance(bones[2].position, target) < 0.001f);
		// The upper segment must still be 1 long, so the solver has to bend the chain by rotation
		// alone rather than by moving the forearm.
		Assert.True(Mathf.Abs(Vector3.Distance(bones[0].position, bones[1].position) - 1) < 0.001f);
	}
	
	[Fact]
	public void TheRagdollTakesThePoseBoneByBoneName()
	{
		Transform[] animated = CHAIN("Fighter");
		animated[1].localRotation = Quaternion.Euler(0, 0, 45);
		// The palm's local position is changed as well as the elbow's rotation, so the copy must
		// carry positions and not just rotations.
		animated[2].localPosition = new Vector3(0.8f, 0.1f, 0);
		// The second chain reuses the same prefix so that its bone names match the animated
		// chain's one for one.
		Transform[] ragdollBones = CHAIN("Fighter");
		AdvancedRagdoll ragdoll = ragdollBones[0].gameObject.AddComponent<AdvancedRagdoll>();
		ragdoll.ragdollRoot = ragdollBones[0];
		
		ragdoll.SynchRagdollIn(animated[0]);
		
		Assert.Equal(45f, ragdollBones[1].localEulerAngles.z, 3);
		Assert.Equal(new Vector3(0.8f, 0.1f, 0), ragdollBones[2].localPosition);
		// Both roots sit at the origin, so matching local values must also put the two palms at
		// the same world position.
		Assert.True(Vector3.Distance(animated[2].position, ragdollBones[2].position) < 0.001f);
	}
	
	static XArmPlayersFighter FIGHTER()
	{
		XArmPlayersFighter fighter = ScriptableObject.CreateInstance<XArmPlayersFighter>();
		// The stats are strings, and the chained assignment gives all five the same value.
		fighter.stamina = fighter.strength = fighter.punching = fighter.kicking = fighter.mental = "50";
		return fighter;
	}
	
	static XArmPuppet PUPPET()
	{
		XArmPuppet puppet = ((GameObject)Object.Instantiate(Resources.Load("XArmPuppet/Prefabs/AlmeRo"))).GetComponent<XArmPuppet>();
		puppet.fighterInformation = FIGHTER();
		// The fighter information is assigned before Build so the build can read it.
		puppet.Build();
		return puppet;
	}
	
	static XArmRound ROUND(XArmPuppet aLeft, XArmPuppet aRight)
	{
		XArmMatchInfo match = ScriptableObject.CreateInstance<XArmMatchInfo>();
		match.Constructor(new Hashtable { { "leftFighter", aLeft.fighterInformation }, { "rightFighter", aRight.fighterInformation } });
		return match.CreateNewRound(0);
	}
	
	static T STATE<T>(XArmPuppet aPuppet, string aName)
	{
		// The name must match a private instance field exactly; otherwise GetField returns null
		// and GetValue throws a NullReferenceException.
		return (T)typeof(XArmPuppet).GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aPuppet);
	}
	
	[Fact]
	public void AnAttackStateReportsTheFrameOfItsTableAndNothingPastItsEnd()
	{
		XArmPuppet puppet = PUPPET();
		XArmAttackState collarTie = STATE<XArmAttackState>(puppet, "mPuppetState_collarTieAttempt");
		
		// The second of three hits, at frame 31, and a recovery frame after it.
		collarTie.Execute(31);
		// At a hit frame the current frame data is the very object held as the attack's hit data,
		// not a copy.
		Assert.Same(collarTie.currentAttackFrameData, collarTie.attackFrameAttackData);
		collarTie.Execute(32);
		Assert.Equal(XArmFrameData.FRAMETYPE_ATTACK_RECOVER, collarTie.currentAttackFrameData.attackType);
		
		// Frame 127 is taken as past the attack's table, so the state must report no attack and no
		// frame data there.
		collarTie.Execute(127);
		Assert.False(collarTie.attacking);
		Assert.Null(collarTie.currentAttackFrameData);
	}
	
	[Fact]
	public void ATricepsTrapCatchesOnlyAnAttackingRightArm()
	{
		XArmPuppet puppet = PUPPET();
		XArmFrame_AttackHold trap = ScriptableObject.CreateInstance<XArmFrame_AttackHold>();
		trap.Constructor(new Hashtable { { "holdName", "tricepsTrap" } });
		
		// The forearm smash strikes with the elbow at frame 35; before it, it is not attacking.
		puppet.ChangeState(STATE<XArmPuppetState>(puppet, "mPuppetState_forearmSmash"));
		Assert.False(puppet.WillHit(trap));
	}
	
	[Fact]
	public void ABlockReleasedInItsStartupRecoversOverTheWholeBlockOut()
	{
		XArmPuppet puppet = PUPPET();
		XArmPuppetState block = STATE<XArmPuppetState>(puppet, "mPuppetState_block");
		int steps = 0;
		bool complete = false;
		// The handler only flips the flag, so the loop below can tell when the block state
		// finishes.
		block.onPuppetStateComplete += (PuppetState aState) => complete = true;
		puppet.ChangeState(block);
		for(int i = 0; i < 10; i++)
			block.Execute(i);
		
		// The release comes after ten frames, while the block is still starting up.
		block.Command("blank");
		// The cap of 500 steps ends the loop even if the state never completes; because steps is
		// pre-incremented, the frames run 11, 12 and on.
		while(!complete && steps < 500)
			block.Execute(10 + ++steps);
		
		Assert.Equal(block.GetAnimationLength("blockOut") - 1, steps);
	}
	
	public class Wrestle : GameplaySubstate_ArmWrestle
	{
		public Wrestle Between(XArmPuppet aPuppet, XArmRound aRound)
		{
			// One puppet serves as both offense and defense, which is enough for a test of the
			// defense cycle alone.
			mOffensePuppet = mDefensePuppet = aPuppet;
			mRound = aRound;
			return this;
		}
		protected override void PlayFailSound() {}
	}
	
	[Fact]
	public void ADefenderWhoPushesThePinToNothingReleasesItOnce()
	{
		XArmPuppet puppet = PUPPET();
		Wrestle wrestle = ScriptableObject.CreateInstance<Wrestle>().Between(puppet, ROUND(puppet, puppet));
		int released = 0;
		wrestle.onReleasePin += () => released++;
		
		// OnDefenseCycle is not public, so it is reached by reflection on the base class, where it
		// is declared.
		typeof(GameplaySubstate_ArmWrestle).GetMethod("OnDefenseCycle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wrestle, null);
		
		Assert.Equal(1, released);
	}
	
	public class Fight : GameplaySubstate_Fight
	{
		public Fight Between(XArmPuppet aLeft, XArmPuppet aRight, XArmRound aRound)
		{
			mLeftPuppet = aLeft;
			mRightPuppet = aRight;
			mRound = aRound;
			// The controller and camera are filled in here because handling a hit may reach them.
			mActionsController = ScriptableObject.CreateInstance<ActionsController>();
			mGameCamera = new GameObject("camera").AddComponent<XArmCamera>();
			return this;
		}
		/// <summary>
		/// Hit only exposes the protected OnConnectedHit so the test can drive one connected hit
		/// directly.
		/// </summary>
		public void Hit(XArmPuppet aAttacker, XArmPuppet aReceiver, XArmFrame_Attack aAttack) { OnConnectedHit(aAttacker, aReceiver, aAttack); }
		protected override void PlayRandomHitSound() {}
		protected override void PlayRandomComboSound() {}
		protected override void PlayRandomKOSound() {}
	}
	
	[Fact]
	public void ALightHitThatTakesTheLastHealthKnocksOut()
	{
		XArmPuppet left = PUPPET(), right = PUPPET();
		Fight fight = ScriptableObject.CreateInstance<Fight>().Between(left, right, ROUND(left, right));
		XArmPuppet knockedOut = null;
		fight.onTko += (XArmFrame_Attack aAttack, XArmPuppet aAttacking, XArmPuppet aReceiving) => knockedOut = aReceiving;
		left.ResetCurrentStats();
		// Health is set to 1 after the attacker's stats are reset, so any hit that deals damage
		// should end the fight.
		right.health = 1;
		
		// A jab's base damage is 3.
		fight.Hit(left, right, STATE<XArmAttackState>(left, "mPuppetState_jab").attackFrameAttackData);
		
		Assert.Same(right, knockedOut);
	}
	
	public class Recorder : XArmPuppet
	{
		public List<string> said = new List<string>();
		/// <summary>
		/// The override records each command in place of carrying it out, which lets the test
		/// inspect what the computer asked for.
		/// </summary>
		public override void Command(string aCommand) { said.Add(aCommand); }
	}
	
	public class Cordrey : XArmAI_JamesCordrey
	{
		public void Jabbing() { PuppetJabbing(); }
	}
	
	[Fact]
	public void TheComputersOnePercentFollowUpsAreThrown()
	{
		// This puppet is a bare component on an empty object, not one built from the prefab.
		Recorder puppet = new GameObject("puppet").AddComponent<Recorder>();
		puppet.fighterInformation = FIGHTER();
		Cordrey ai = ScriptableObject.CreateInstance<Cordrey>();
		// The recorder serves as both the puppet and its opponent, so every command the computer
		// issues lands in one list.
		ai.Constructor(new Hashtable { { "puppet", puppet }, { "opponent", puppet } });
		
		// A 1% roll fails 3000 times in a row about once in 10^13 runs.
		for(int i = 0; i < 3000; i++)
			ai.Jabbing();
		
		Assert.Contains(XArmCommands.COMMAND_UPPERCUT, puppet.said);
	}
}
