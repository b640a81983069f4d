/*
 * Describes one match between two fighters over up to three rounds. Each round is created on
 * demand and stored at its round index. The winner, loser and points are worked out again from the
 * stored rounds on every read, so they always reflect the rounds created so far. The decision
 * string is mapped to a numeric code for storage.
 */
using UnityEngine;
using System.Collections;

public class XArmMatchInfo : BaseScriptable
{
	public const int ROUND_1 = 0;
	public const int ROUND_2 = 1;
	public const int ROUND_3 = 2;
	
	/// <summary>
	/// Sets the size of mRounds, so valid round indexes are 0 to 2, matching the ROUND_ constants.
	/// </summary>
	public const int TOTAL_ROUNDS = 3;
	
	public const string MATCHDECISION_DECISION = "Decision";
	public const string MATCHDECISION_KO = "Tko";
	public const string MATCHDECISION_SUBMIT = "Submit";
	
	//===============================//
	// INSTANCES
	//===============================//
	protected XArmPlayersFighter mFighterWinner;
	protected XArmPlayersFighter mFighterLoser;
	
	protected float mWinnerTotalPoints;
	protected float mLoserTotalPoints;
	
	protected string mFightDecision;
	
	//===============================//
	// PRIVATE
	//===============================//
	protected XArmPlayersFighter mLeftFighter;
	protected XArmPlayersFighter mRightFighter;
	
	protected XArmRound mRound1;
	
	protected XArmRound mRound2;
	
	protected XArmRound mRound3;
	
	protected XArmRound[] mRounds;
	
	//Priority:1 Global:True
	public XArmPlayersFighter leftFighter
	{
		get { return mLeftFighter; }
	}
	
	//Priority:2 Global:True
	public XArmPlayersFighter rightFighter
	{
		get { return mRightFighter; }
	}
	
	//Priority:3 Always:true
	public XArmPlayersFighter winner
	{
		get
		{
			float leftPoints = 0;
			float rightPoints = 0;
			
			// Rounds are scanned in order and unplayed null slots are skipped. The scan stops at
			// the first round that has a tko.
			for(int i = 0; i < mRounds.Length; i++)
			{
				if(mRounds[i] != null)
				{
					leftPoints += mRounds[i].leftPoints;
					rightPoints += mRounds[i].rightPoints;
				
					// A left tko zeroes the right fighter's points. Example: after left 30 and
					// right 40, leftTkos == 1 makes right 0, so left wins.
					if(mRounds[i].leftTkos == 1)
					{rightPoints=0;break;}
					if(mRounds[i].rightTkos == 1)
					{leftPoints =0;break;}
				}
			}
			
			// A tie, including 0 against 0 with no rounds, goes to the left fighter.
			if(leftPoints >= rightPoints)
				return mLeftFighter;
			else
				return mRightFighter;
		}
	}
	
	//Priority:4 Always:true
	public XArmPlayersFighter loser
	{
		get
		{
			// The winner is computed again here, and the loser is simply the other fighter.
			XArmPlayersFighter aWinner = winner;
			
			if(aWinner == mLeftFighter) {
				return mRightFighter;
			}else{
				return mLeftFighter;	
			}
		}
	}
	
	//Priority:5 Always:true
	public float winnerPoints
	{
		get{return GetTotalPointsForFighter(winner);}
	}
	
	//Priority:6 Always:true
	public float loserPoints
	{
		get{return GetTotalPointsForFighter(loser);}
	}
	
	//Priority:7 Always:true
	public string decision
	{
		get{return mFightDecision;}
		set{mFightDecision = value;}
	}
	
	public int decisionAsDatabaseInt
	{
		get
		{
			int i = -1;
			
			// Any other value, including a null decision, leaves the code at -1.
			switch(mFightDecision)
			{
			case MATCHDECISION_KO:
				i = 2;
				break;
			case MATCHDECISION_SUBMIT:
				i = 3;
				break;
			case MATCHDECISION_DECISION:
				i = 1;
				break;
			}
			
			return i;
		}
	}
	
	//Priority:8
	public bool beenTallied = false;
	
	/**
	 * Global:True
	 **/
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		mLeftFighter = (XArmPlayersFighter) aObject["leftFighter"];
		mRightFighter = (XArmPlayersFighter) aObject["rightFighter"];
		
		mFightDecision = (string) aObject["decision"];
		
		// Other members index mRounds, so Constructor must run first.
		mRounds = new XArmRound[TOTAL_ROUNDS];
	}
	
	//Priority:0
	public XArmRound GetRound(int aRound)
	{
		// An unplayed round returns null; an index outside 0–2 throws.
		return mRounds[aRound];
	}
	
	//Priority:0
	public XArmRound CreateNewRound(int aRoundNumber)
	{
		// Numbers of 3 or more return null and create nothing.
		if(aRoundNumber >= TOTAL_ROUNDS)
			return null;
		
		XArmRound aRound = ScriptableObject.CreateInstance("XArmRound") as XArmRound;
		
		aRound.Constructor( new Hashtable() { 
				{"leftFighter", mLeftFighter },
				{"rightFighter", mRightFighter },
				{"roundNumber", aRoundNumber }
			} );
		
		// Creating a round number that already exists replaces the stored round.
		mRounds[aRoundNumber] = aRound;
		
		return aRound;
	}
	
	//Priority:0
	public float GetTotalPointsForFighter(XArmPlayersFighter aFighter)
	{
		float points = 0;
		
		// Any fighter that is not the left one is scored as the right side.
		if(aFighter == mLeftFighter)
		{
			for(int i = 0; i < mRounds.Length; i++)
			{
				if(mRounds[i] != null)
				{
					points += mRounds[i].leftPoints;
					// An opponent's tko makes this fighter's total 0 right away, whatever points
					// came before.
					if(mRounds[i].rightTkos == 1)	
					{return 0;}
				}
			}
		}else{
			for(int i = 0; i < mRounds.Length; i++)
			{
				if(mRounds[i] != null)
				{
					points += mRounds[i].rightPoints;
					if(mRounds[i].leftTkos == 1){
						return 0;
					}
				}
			}
		}
			
		return points;
	}
}
