using System.Collections;

using UnityEngine;

/// <summary>
/// Per-round score counters for a left and a right fighter, with a points total for each side.
/// </summary>
public class XArmRound:BaseScriptable {

    public const int ROUND_TIME = 60;

    public const string ROUNDDECISION_TIMEUP = "timeUp";
    public const string ROUNDDECISION_TKO = "tko";
    public const string ROUNDDECISION_SUBMIT = "submit";

    public const float POINTS_LANDEDATTACK = 0.25f; //Points for landing an attack

    public const float POINTS_BLOCKEDATTACK = 0f; //Points for an attack blocked (How you treat lookey-loos)

    public const float POINTS_PINSUCCESS = 1f; //Successfull pin fight win point total

    public const float POINTS_PINFAIL = 0f; //Failed Pin

    public const float POINTS_TKO = 10f; //TKO Rounder the round

    protected XArmPlayersFighter mLeftFighter;
    protected XArmPlayersFighter mRightFighter;

    protected XArmPlayersFighter mWinningFighter;
    protected XArmPlayersFighter mLosingFighter;
//Score Trackers
    //Left Fighter
    protected int mLeftLandedAttacks;
    /// <summary>
    /// Starting the missed count at 1 keeps any landed/missed ratio away from a zero divisor, at
    /// the cost of every count being one above the real misses.
    /// </summary>
    protected int mLeftMissedAttacks = 1; //Set these to 1 since dividing by zero is BAD
    protected int mLeftPinSuccess; 
    protected int mLeftPinFails;
    protected int mLeftLife;
    protected int mLeftTkos;
    protected int mLeftHoldFails;
    //Right Fighter
    protected int mRightLandedAttacks;
    protected int mRightMissedAttacks = 1; //Set these to 1 since dividing by zero is BAD
    protected int mRightPinSuccess; 
    protected int mRightPinFails;
    protected int mRightLife;
    protected int mRightTkos;
    protected int mRightHoldFails;

    protected int mTimeRemaining;

    protected string mRoundDecision;

    protected int mRoundNumber; 

  //Scripting Functions
  public int roundNumber{
    get{ 
        return mRoundNumber;
    }
  } 

  //Score Tracker methods
    public int leftLandedAttacks{
        get { return mLeftLandedAttacks; }
        set { mLeftLandedAttacks = value; }
    }
    public int leftMissedAttacks{
        get { return mLeftMissedAttacks; }
        set { mLeftMissedAttacks = value; }
    }
    public int leftPinSuccess{
        get { return mLeftPinSuccess; }
        set { mLeftPinSuccess = value; }
    }
    public int leftPinFails{
        get { return mLeftPinFails; }
        set { mLeftPinFails = value; }
    }
    public int leftLife{
        get { return mLeftLife; }
        set { mLeftLife = value; }
    }
    public int leftTkos{
        get { return mLeftTkos; }
        set { mLeftTkos = value; }
    }
    public int leftHoldFails{
        get { return mLeftHoldFails; }
        set { mLeftHoldFails = value; }
    }
    public int rightLandedAttacks{
        get { return mRightLandedAttacks; }
        set { mRightLandedAttacks = value; }
    }
    public int rightMissedAttacks{
        get { return mRightMissedAttacks; }
        set { mRightMissedAttacks = value; }
    }
    public int rightPinSuccess{
        get { return mRightPinSuccess; }
        set { mRightPinSuccess = value; }
    }
    public int rightPinFails{
        get { return mRightPinFails; }
        set { mRightPinFails = value; }
    }
    public int rightLife{
        get { return mRightLife; }
        set { mRightLife = value; }
    }
    public int rightTkos{
        get { return mRightTkos; }
        set { mRightTkos = value; }
    }
    public int rightHoldFails{
        get { return mRightHoldFails; }
        set { mRightHoldFails = value; }
    }
    //Getters
    public XArmPlayersFighter leftFighter{
        get{
            return mLeftFighter;
        }set{
            mLeftFighter = value;
        }
    }

    public XArmPlayersFighter rightFighter{
        get{
            return mRightFighter;
        }set{
            mRightFighter = value;
        }
    }

    public XArmPlayersFighter winner{
        get{
            return mWinningFighter;
        }set{
            mWinningFighter = value;
        }
    }

    public XArmPlayersFighter loser{
        get{
            return mLosingFighter;
        }set{
            mLosingFighter = value;
        }
    }

    //Calculated Stuff
    public float leftPoints{
        get{
            float aPoints = POINTS_TKO; 

        // Only exactly one TKO zeroes the points; a count of 2 or more falls through to the normal
        // scoring.
        if(rightTkos == 1){ //TKO'ing a person in a round means loss of all your pointso or you can read it the other way if you don't tko the opponent you get all your points in the round
            return 0;
            }

        // Only a positive lead in landed hits by the opponent costs points; half the lead is
        // taken, rounded by Mathf.RoundToInt, which rounds halves to even. Example: opponent leads
        // by 5, 5/2 = 2.5 rounds to 2, so 10 - 2 = 8 before pins.
        int landHitsRemainder = rightLandedAttacks - leftLandedAttacks;

        if(landHitsRemainder < 0){
            landHitsRemainder = 0;
        }

        aPoints -= Mathf.RoundToInt(landHitsRemainder/2f);

        // Each successful pin by the opponent costs one point, and the result is clamped at 0.
        aPoints -= rightPinSuccess;

        if(aPoints < 0){
            aPoints = 0;
        }

        return aPoints;
        }
    }


    /// <summary>
    /// Mirror of leftPoints with the sides swapped; change both together.
    /// </summary>
    public float rightPoints{
        get{
            float aPoints = POINTS_TKO; 

        if(leftTkos == 1){ //TKO'ing a person in a round means loss of all your pointso or you can read it the other way if you don't tko the opponent you get all your points in the round
            return 0;
            }



        int landHitsRemainder = leftLandedAttacks - rightLandedAttacks;

        if(landHitsRemainder < 0){
            landHitsRemainder = 0;
        }
        aPoints -= Mathf.RoundToInt(landHitsRemainder/2f);

        aPoints -= leftPinSuccess;

        if(aPoints < 0){
            aPoints = 0;
        }

        return aPoints;
        }
    }


    /// <summary>
    /// Any fighter other than the left one, including null, is counted for the right side. The
    /// other Add methods follow the same rule.
    /// </summary>
    public void AddAttack(XArmPlayersFighter aFighter){
        if(aFighter == mLeftFighter){
            mLeftLandedAttacks += 1;
        }else{
            mRightLandedAttacks += 1;
        }
    }

   public void AddTko(XArmPlayersFighter aFighter){
        if(aFighter == mLeftFighter){
            mLeftTkos += 1;
        }else{
            mRightTkos += 1;
        }
    }
   public void AddMissedAttack(XArmPlayersFighter aFighter){
      if(aFighter == mLeftFighter){
            mLeftMissedAttacks += 1;
        }else{
            mRightMissedAttacks += 1;
        }
    }

   public void AddPinFail(XArmPlayersFighter aFighter){ 
        if(aFighter == mLeftFighter){
            mLeftPinFails += 1;
        }else{
            mRightPinFails += 1;
        }
    }


    public void AddPinSuccess(XArmPlayersFighter aFighter){ 
        if(aFighter == mLeftFighter){
            mLeftPinSuccess += 1;
        }else{
            mRightPinSuccess += 1;
        }
    }
    /// <summary>
    /// Hold failures are added to the pin fail counters; the hold fail counters are not touched
    /// here.
    /// </summary>
    public void AddHoldFail(XArmPlayersFighter aFighter){ 
        if(aFighter == mLeftFighter){
            mLeftPinFails += 1;
        }else{
            mRightPinFails += 1;
        }
    }

    //round decision 
    public string decision{
        get{ return mRoundDecision; }
        set{ mRoundDecision = value; }
    }

    //Constructor
    public override void Constructor(Hashtable aObject) {
        base.Constructor(aObject);

        mLeftFighter = (XArmPlayersFighter)aObject["leftFighter"];
        mRightFighter = (XArmPlayersFighter)aObject["rightFighter"];

        mRoundNumber = (int)aObject["roundNumber"];

    }

}
