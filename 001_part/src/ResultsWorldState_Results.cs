/*
 * Tallies a finished bout into the player's fighter and reports it to the server. The owning world
 * builds it from a Hashtable that holds the screen, popup and match info, and Constructor passes
 * the screen's rematch, title, opponent and boost buttons out through this state's events. Enter
 * first shows the fighter's current five stats. UpdateCharacterBasedOnFight then lowers them from
 * the result, saves them to cache and starts an XArmApiRequest. Execute must keep being called
 * each step so that the screen and the request advance; when the request finishes or fails, the
 * popup closes and onSync fires.
 */
using UnityEngine;
using System.Collections;

public class ResultsWorldState_Results : BasicState
{
	public delegate void VoidDelegate();
	public event VoidDelegate onSync;
	public event VoidDelegate onRematch;
	public event VoidDelegate onSelectOpponent;
	public event VoidDelegate onBoost;
	public event VoidDelegate onTitle;
	
	protected XArmFiveBarView mPlayerFiveBarView;
	protected XArmMatchInfo mXArmMatchInfo;
	
	protected int mCount;
	protected XArmPopupWithText mPopup;
	
	protected XArmApiRequest api;
	
	protected ResultsScreen_Results mScreen;
	
	/// <summary>
	/// Reads the keys fiveBarView, matchInfo, popup and screen. A missing screen key casts to null,
	/// and the subscription lines below then throw.
	/// </summary>
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		
		mPlayerFiveBarView = (XArmFiveBarView)aObject["fiveBarView"];
		mXArmMatchInfo = (XArmMatchInfo)aObject["matchInfo"];
		mPopup = (XArmPopupWithText)aObject["popup"];
		mScreen = (ResultsScreen_Results)aObject["screen"];
		mScreen.onRematch += OnPlayAgain;
		mScreen.onTitle += OnTitle;
		mScreen.onSelectOpponent += OnSelectOpponent;
		mScreen.onBoost += OnBoost;
	}
	
	private void OnPlayAgain()
	{
		if(onRematch != null)
			onRematch();		
	}
	private void OnSelectOpponent()
	{
		if(onSelectOpponent != null)
			onSelectOpponent();		
	}
	private void OnBoost()
	{
		if(onBoost != null)
			onBoost();		
	}
	private void OnTitle()
	{
		if(onTitle != null)
			onTitle();		
	}
	
	/// <summary>
	/// Stats are stored as strings, so int.Parse throws if any of them is not a whole number. The
	/// bars show the pre-fight values only until UpdateCharacterBasedOnFight overwrites them with
	/// the reduced ones.
	/// </summary>
	public override void Enter ()
	{
		mScreen.SetFiveBars(	int.Parse(Globals.XARM_PLAYERSFIGHTER.stamina),
							int.Parse(Globals.XARM_PLAYERSFIGHTER.strength),
							int.Parse(Globals.XARM_PLAYERSFIGHTER.punching),
							int.Parse(Globals.XARM_PLAYERSFIGHTER.kicking),
							int.Parse(Globals.XARM_PLAYERSFIGHTER.mental));
		
		UpdateCharacterBasedOnFight();
	}
	
	/// <summary>
	/// Every fight costs stats. lCalc grows with how badly the fight went and shrinks with level,
	/// then each stat loses round(lCalc*0.3 + r), where r is a random int from 0 to 4. A win by 5
	/// points that did not go to a decision, at level 9: 6+5+2+2=15, minus round(9/3)=3 gives 12,
	/// times 0.3 gives 3.6, so each stat drops by 4 to 8. A close loss that did not end in a
	/// knockout, at level 3: 6+10+3+5=24, minus 1 gives 23, times 0.3 gives 6.9, so each stat drops
	/// by 7 to 11.
	/// </summary>
	private void UpdateCharacterBasedOnFight()
	{
		int lTotalXp = 0;
		float lCalc = 6;
		float FUDGE = 0.3f;

		float lPlayerScore = 0;
		float lOppoScore = 0;
		
		// Any winner other than the player's fighter takes the loss branch.
		if(mXArmMatchInfo.winner == Globals.XARM_PLAYERSFIGHTER)
		{
			//YOU WON!
			Debug.Log("You Won!");
			lCalc+=5;
			lTotalXp+=100;
			// A margin under 4 points counts as close. On a win, a close result adds 5 and a clear
			// one adds 2, and a clear one also adds 25 to lTotalXp.
			if((mXArmMatchInfo.winnerPoints - mXArmMatchInfo.loserPoints) < 4)
			{
				lCalc+=5;
			}
			else
			{
				lTotalXp+=25;
				lCalc+=2;
			}
			
			// A points decision adds 5 on a win; any other decision adds 2 and adds 100 to
			// lTotalXp.
			if(mXArmMatchInfo.decision == XArmMatchInfo.MATCHDECISION_DECISION)
			{
				lCalc+=5;
			}
			else
			{
				lTotalXp+=100;
				lCalc+=2;
			}
			
			// Win and loss counters are strings, so they are parsed, incremented and written back
			// as text.
			Globals.XARM_PLAYERSFIGHTER.wins = ((int.Parse(Globals.XARM_PLAYERSFIGHTER.wins))+1)+"";
			lPlayerScore = mXArmMatchInfo.winnerPoints;
			lOppoScore = mXArmMatchInfo.loserPoints;
			
			//Flurry!
			Globals.FLURRY_LOGFLURRYCALL("Results - Player Win At Level: " + Globals.XARM_PLAYERSFIGHTER.level);
		}
		else
		{
			//YOU LOST!
			Debug.Log("You Lost!");
			lCalc+=10;
			// On a loss, a close margin adds 3 and a wide one adds 8; a knockout adds 15 and any
			// other decision adds 5. Before the level term, lCalc on a loss therefore ranges from
			// 24 to 39.
			if((mXArmMatchInfo.winnerPoints - mXArmMatchInfo.loserPoints) < 4)
			{
				Debug.Log("You did ok!");
				lCalc+=3;
			}
			else
			{
				Debug.Log("You did awful!");
				lCalc+=8;
			}
			
			if(mXArmMatchInfo.decision == XArmMatchInfo.MATCHDECISION_KO)
			{
				Debug.Log("You got knocked OUT!");
				lCalc+=15;
			}
			else
			{
				Debug.Log("Time just ran straight out");
				lCalc+=5;
			}
			
			//Flurry!
			Globals.FLURRY_LOGFLURRYCALL("Results - Player Lose At Level: " + Globals.XARM_PLAYERSFIGHTER.level);
			
			//YOU LOST!
			Globals.XARM_PLAYERSFIGHTER.losses = ((int.Parse(Globals.XARM_PLAYERSFIGHTER.losses))+1)+"";
			// Scores are remapped from winner and loser to player and opponent for the request
			// body.
			lPlayerScore = mXArmMatchInfo.loserPoints;
			lOppoScore = mXArmMatchInfo.winnerPoints;
		}
		
		//Tapjoy
		if(int.Parse(Globals.XARM_PLAYERSFIGHTER.wins) + int.Parse(Globals.XARM_PLAYERSFIGHTER.losses) == 1)
		{
			Globals.TAPJOY_SETACTION("TAPJOY_ACTION_ID_PLACEHOLDER");
		}
		
		// Level is divided as a float and then rounded. A high level can push lCalc below zero: at
		// level 90 a close win by decision gives 21-30=-9, times 0.3 gives -2.7, so the per-stat
		// change lies between -3 and 1, and a stat can rise.
		float lLevelCalc = Mathf.RoundToInt(((0f + Globals.XARM_PLAYERSFIGHTER.level) / 3f));
		lCalc -= lLevelCalc;
		lCalc*=FUDGE;
		int lStamina = Mathf.RoundToInt(lCalc +  Random.Range(0, 5));
		int lStrength = Mathf.RoundToInt(lCalc +  Random.Range(0, 5));
		int lPunching = Mathf.RoundToInt(lCalc +  Random.Range(0, 5));
		int lKicking = Mathf.RoundToInt(lCalc +  Random.Range(0, 5));
		int lMental = Mathf.RoundToInt(lCalc +  Random.Range(0, 5));
		

		int lNewStamina = int.Parse(Globals.XARM_PLAYERSFIGHTER.stamina) - lStamina;
		int lNewStrength = int.Parse(Globals.XARM_PLAYERSFIGHTER.strength) - lStrength;
		int lNewPunching = int.Parse(Globals.XARM_PLAYERSFIGHTER.punching) - lPunching;
		int lNewKicking = int.Parse(Globals.XARM_PLAYERSFIGHTER.kicking) - lKicking;
		int lNewMental = int.Parse(Globals.XARM_PLAYERSFIGHTER.mental) - lMental;
		
		// Each stat is floored at 1, so a large deduction never leaves a zero or negative value.
		if(lNewStamina < 1)
			lNewStamina = 1;
		
		if(lNewStrength < 1)
			lNewStrength = 1;
		
		if(lNewPunching < 1)
			lNewPunching = 1;
		
		if(lNewKicking < 1)
			lNewKicking = 1;
		
		if(lNewMental < 1)
			lNewMental = 1;
		
		mScreen.SetFiveBars(lNewStamina, lNewStrength, lNewPunching, lNewKicking, lNewMental);
		
		// Stats are written back and cached before the request is sent, so the local result stands
		// whether the server call succeeds or fails.
		Globals.XARM_MATCHINFO.beenTallied = true;
		Globals.XARM_PLAYERSFIGHTER.stamina = lNewStamina+"";
		Globals.XARM_PLAYERSFIGHTER.strength = lNewStrength+"";
		Globals.XARM_PLAYERSFIGHTER.punching = lNewPunching+"";
		Globals.XARM_PLAYERSFIGHTER.kicking = lNewKicking+"";
		Globals.XARM_PLAYERSFIGHTER.mental = lNewMental+"";
		
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
		
		mPopup.ShowPopupMessage();
		mPopup.ChangePopupMessage("Submitting Fight");
		
		Debug.Log(mXArmMatchInfo.decisionAsDatabaseInt + ":" + mXArmMatchInfo.decision);
		
		// modelValues goes out as syncValues and apiValues as the request values. The fighter
		// fields are read back from the strings just written, so they carry the new stats and
		// win/loss counts.
		Hashtable modelValues = new Hashtable();
		modelValues.Add("xarm_player_id", Globals.XARM_PLAYER.playerid);
		modelValues.Add("xarm_player_xarmcredits", Globals.XARM_PLAYER.credits+"");
		
		Hashtable apiValues = new Hashtable();
		apiValues.Add("xarm_player_id", Globals.XARM_PLAYER.playerid);
		apiValues.Add("xarm_opponent_id", Globals.XARM_OPPONENTFIGHTER.ownerId);
		apiValues.Add("xarm_player_score", lPlayerScore+"");	
		apiValues.Add("xarm_opponent_score", lOppoScore+"");	
		apiValues.Add("xarm_decision", mXArmMatchInfo.decisionAsDatabaseInt+"");	
		apiValues.Add("xarm_winner_id", mXArmMatchInfo.winner.ownerId+"");	
		apiValues.Add("salt", XArmSecurity.SECURITY_GETSALT());
		apiValues.Add("fighter_id", Globals.XARM_PLAYERSFIGHTER.fighterId);
		apiValues.Add("fighter_wins", Globals.XARM_PLAYERSFIGHTER.wins);
		apiValues.Add("fighter_losses", Globals.XARM_PLAYERSFIGHTER.losses);
		apiValues.Add("fighter_stamina", Globals.XARM_PLAYERSFIGHTER.stamina);
		apiValues.Add("fighter_strength", Globals.XARM_PLAYERSFIGHTER.strength);
		apiValues.Add("fighter_punching", Globals.XARM_PLAYERSFIGHTER.punching);
		apiValues.Add("fighter_kicking", Globals.XARM_PLAYERSFIGHTER.kicking);
		apiValues.Add("fighter_mental", Globals.XARM_PLAYERSFIGHTER.mental);
		apiValues.Add("fighter_xp", Globals.XARM_PLAYERSFIGHTER.xp+"");

		// The request is created only here, so api stays null until Enter has run; Execute checks
		// for that before driving it.
		api = ScriptableObject.CreateInstance<XArmApiRequest>();
		Hashtable hash = new Hashtable();
		hash.Add("link", "http://game.example/admin/project/xarmrequests/xarmapi_request_AddBout.php");
		hash.Add("sync", true);
		hash.Add("apiValues",apiValues);
		hash.Add("syncValues",modelValues);
		api.Constructor(hash);
		api.onRequestComplete += OnRequestComplete;
		api.onRequestError += OnRequestError;
	}
	
	private void OnRequestComplete(XArmApiRequest a)
	{
		Debug.Log("Complete!");
		mPopup.HidePopupMessage();
		
		if(onSync != null)
			onSync();
	}
	
	/// <summary>
	/// An error is handled the same way as success: the popup closes and onSync still fires, so the
	/// flow moves on without a retry.
	/// </summary>
	private void OnRequestError(XArmApiRequest a)
	{
		Debug.Log("Error!");
		mPopup.HidePopupMessage();
		
		if(onSync != null)
			onSync();
	}
	
	public override void Execute(int aStep)
	{
		base.Execute(aStep);
		
		mScreen.Execute(aStep);
		
		if(api != null)
			api.Execute(aStep);
	}
}
