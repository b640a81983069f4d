// Tests of the rules the match rests on, without the fighter models: a round's points, the match's
// winner and decision code, and a fighter's level from its XP.
using System.Collections;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Fighters come from CreateInstance alone, so no model is needed to score them.
	/// </summary>
	static XArmPlayersFighter FIGHTER()
	{
		return ScriptableObject.CreateInstance<XArmPlayersFighter>();
	}
	
	static XArmMatchInfo MATCH(XArmPlayersFighter aLeft, XArmPlayersFighter aRight, string aDecision)
	{
		XArmMatchInfo match = ScriptableObject.CreateInstance<XArmMatchInfo>();
		match.Constructor(new Hashtable() { { "leftFighter", aLeft }, { "rightFighter", aRight }, { "decision", aDecision } });
		return match;
	}
	
	/// <summary>
	/// A method group such as round.AddAttack is passed in and called aCount times on the same
	/// fighter.
	/// </summary>
	static void ADD(int aCount, System.Action<XArmPlayersFighter> aAdd, XArmPlayersFighter aFighter)
	{
		for(int i = 0; i < aCount; i++)
			aAdd(aFighter);
	}
	
	[Fact]
	public void ARoundsPointsFallWithTheOpponentsLeadInLandedAttacksAndItsPins()
	{
		XArmPlayersFighter left = FIGHTER(), right = FIGHTER();
		XArmRound round = MATCH(left, right, "Decision").CreateNewRound(0);
		ADD(7, round.AddAttack, right);
		ADD(2, round.AddAttack, left);
		round.AddPinSuccess(right);
		round.AddPinFail(left);
		round.AddMissedAttack(left);
		
		// Lead 5: 5/2 rounds to 2; one pin costs one more.
		Assert.Equal(7f, round.leftPoints);
		// Right leads by 7 - 2 = 5, so left gets 10 - 2 - 1 = 7 and right keeps 10. The pin fail
		// and the missed attack change neither score.
		Assert.Equal(10f, round.rightPoints);
		// With a lead of 35, left would get 10 - 17 - 1, which is below zero, so its points stop
		// at 0.
		ADD(30, round.AddAttack, right);
		Assert.Equal(0f, round.leftPoints);
	}
	
	[Fact]
	public void AKnockoutTakesTheRoundsAndTheMatchsPointsFromTheOneKnockedOut()
	{
		XArmPlayersFighter left = FIGHTER(), right = FIGHTER();
		XArmMatchInfo match = MATCH(left, right, XArmMatchInfo.MATCHDECISION_KO);
		ADD(10, match.CreateNewRound(0).AddAttack, left);
		XArmRound second = match.CreateNewRound(1);
		second.AddTko(right);
		
		Assert.Equal(0f, second.leftPoints);
		Assert.Equal(10f, second.rightPoints);
		Assert.Same(right, match.winner);
		Assert.Same(left, match.loser);
		// Round 0 gives right 10 - 10/2 = 5, and the knockout round gives it 10, so 15 in all.
		// Left's 10 from round 0 is not counted.
		Assert.Equal(15f, match.winnerPoints);
		Assert.Equal(0f, match.loserPoints);
		Assert.Equal(2, match.decisionAsDatabaseInt);
	}
	
	[Fact]
	public void TheMatchGoesToTheMostPointsOverItsRoundsWithTheDecisionCodeItWasGiven()
	{
		XArmPlayersFighter left = FIGHTER(), right = FIGHTER();
		XArmMatchInfo match = MATCH(left, right, XArmMatchInfo.MATCHDECISION_DECISION);
		// Round 0 gives left 10 and right 8, round 1 gives right 10 and left 6, and round 2 gives
		// each 10. That makes 28 against 26, and a match holds at most three rounds.
		ADD(4, match.CreateNewRound(0).AddAttack, left);
		ADD(9, match.CreateNewRound(1).AddAttack, right);
		match.CreateNewRound(2);
		Assert.Null(match.CreateNewRound(3));
		
		Assert.Same(right, match.winner);
		Assert.Equal(28f, match.winnerPoints);
		Assert.Equal(26f, match.loserPoints);
		Assert.Equal(1, match.decisionAsDatabaseInt);
		match.decision = XArmMatchInfo.MATCHDECISION_SUBMIT;
		Assert.Equal(3, match.decisionAsDatabaseInt);
		
		// Equal points go to the left fighter.
		Assert.Same(left, MATCH(left, right, null).winner);
	}
	
	[Fact]
	public void AFightersLevelRisesAtTheXpWhereEachLevelEnds()
	{
		XArmPlayersFighter fighter = FIGHTER();
		// XPFromLevel(level) is the XP at which that level ends. One point less keeps the level,
		// and reaching it moves to the next.
		for(int level = 1; level <= 12; level++)
		{
			fighter.xp = XArmPlayersFighter.XPFromLevel(level) - 1;
			Assert.Equal(level, fighter.level);
			fighter.xp = XArmPlayersFighter.XPFromLevel(level);
			Assert.Equal(level + 1, fighter.level);
		}
		fighter.xp = 0;
		Assert.Equal(1, fighter.level);
	}
}
