/*
 * Loads the opponent list and hands it out through onFightersLoaded as the field nodes under
 * hub>schema. Enter picks the source from Globals.GAMEPLAYMODE. Offline, a timer shows a
 * generating popup and then builds six random fighters locally. Online, it posts the player id and
 * waits for the reply through the actions controller. Both paths parse XML and read the same node
 * path, so listeners get one shape either way.
 */
using UnityEngine;
using System.Collections;

public class LoadOpponentsState : ChooseOpponentBaseState {
	
	public delegate void BaseFightersDelegate(XMLNodeList aBaseFighters);
	
	public event BaseFightersDelegate onFightersLoaded;
	
	protected XMLNodeList mFighters;
	
	public XMLNodeList fighters {
		get { return mFighters; }
	}
	
	public LoadOpponentsState() {
		
	}
	
	//Override Methods:
	public override void Enter () {
		base.Enter();
		
		// Any other mode starts neither load, so onFightersLoaded is never raised.
		switch (Globals.GAMEPLAYMODE){
		case Globals.GAMEPLAYMODE_OFFLINE :
			TimerAction timer = TimerAction.GETTIMER(60, mActionsController);
			timer.onExit += OnFakeMessageShown;
			mPopup.ChangePopupMessage("Generating Fighters");
			mPopup.ShowPopupMessage();
		break;
		case Globals.GAMEPLAYMODE_ONLINE :
		LoadFromInternetz();
		break;


		}
	}
	
	void OnFakeMessageShown(IUpdateable aUpdateable) {
		LoadFromXp();
	}
	
	void LoadFromXp() {
		mPopup.ChangePopupMessage("Fighters Generated");
		mPopup.HidePopupMessage();
		
		ArrayList baseModels = new ArrayList();
		baseModels.Add("1");
		baseModels.Add("7");
		baseModels.Add("4");
		baseModels.Add("3");
		baseModels.Add("2");
		baseModels.Add("5");
		
		string fieldsString = string.Empty;
		// One field is built per base model, in the list's order, all aimed at the player's XP
		// plus 20 per QUICKFIGHT_LEVEL.
		for(int i = 0; i < baseModels.Count; i++) {
			string baseModel = (string)baseModels[i];
			fieldsString += GetRandomCharacterFromXp(Globals.XARM_PLAYERSFIGHTER.xp + Globals.QUICKFIGHT_LEVEL*20, baseModel);
		}
		
		string xmlString = "<?xml version='1.0' encoding='UTF-8'?><hub><schema>" + fieldsString + "</schema></hub>";
		XMLParser parser = new XMLParser();
		XMLNode newNode = parser.Parse(xmlString);
		// The path takes every field element of the first schema in the first hub, matching the
		// wrapper built above.
		XMLNodeList opponentList = newNode.GetNodeList("hub>0>schema>0>field");

		if(onFightersLoaded!=null) {
			onFightersLoaded(opponentList);
		}
	}
	
	string GetRandomCharacterFromXp(int xp, string baseModel) {
		string firstName = string.Empty;
		string lastName = string.Empty;
		
		// An unlisted base model leaves both names empty.
		switch (baseModel) {
		case "5":
			firstName = "Dale";
			lastName = "Brandt";
			break;
		case "7":
			firstName = "Oscar";
			lastName = "Vale";
			break;
		case "4":
			firstName = "Walt";
			lastName = "Perrin";
			break;
		case "3":
			firstName = "Nico";
			lastName = "Tavita";
			break;
		case "2":
			firstName = "Leon";
			lastName = "Marsh";
			break;
		case "1":
			firstName = "Cass";
			lastName = "Varro";
			break;
		}
		
		// Unity's integer Random.Range excludes its maximum, so stats fall in 50..99, wins in
		// 5..99 and losses in 0..99.
		string stamina = Random.Range(50, 100) + "";
		string strength = Random.Range(50, 100) + "";
		string punching = Random.Range(50, 100) + "";
		string kicking = Random.Range(50, 100) + "";
		string mental = Random.Range(50, 100) + "";
		// XP example: a target of 1040 gives 990 plus 0..999, so the result falls between 990 and
		// 1989.
		string fighterXp = (xp - 50 + Random.Range(0, 1000)) + "";
		string wins = Random.Range(5, 100) + "";
		string losses = Random.Range(0, 100) + "";
		
		return "<field fighter_id='50' fighter_firstname='" + firstName + "' fighter_lastname='" + lastName + "' fighter_shirt='-1' fighter_tattooupper='-1' fighter_tattoolower='-1' fighter_boots='-1' fighter_shorts='-1' fighter_gloves='-1' fighter_hair='-1' fighter_basemodel='" + baseModel + "' fighter_stamina='" + stamina + "' fighter_strength='" + strength + "' fighter_punching='" + punching + "' fighter_kicking='" + kicking + "' fighter_mental='" + mental + "' fighter_xp='" + fighterXp + "' fighter_wins='" + wins + "' fighter_losses='" + losses + "' fighter_style='Generated' xarm_player_firstname='" + firstName + "' xarm_player_lastname='" + lastName + "' />";
	}
	
	void LoadFromInternetz() {
		mPopup.ChangePopupMessage("Loading Fighters.");	
		mPopup.ShowPopupMessage();
		
		
		WWWForm form = new WWWForm();
		
		form.AddField("xarm_player_id", Globals.XARM_PLAYER.playerid);
		
		WWW www = new WWW("http://opponents.example/admin/project/requests/api_request_LoadOpponents.php", form);
		
		// The request is wrapped in a WaitForWWWAction run by the actions controller, and the
		// action's onExit calls OnFightersLoaded.
		WaitForWWWAction parserAction = ScriptableObject.CreateInstance<WaitForWWWAction>();
		parserAction.Constructor(new Hashtable(){{"WWW",www}});
		
		parserAction.onExit+=OnFightersLoaded;
		
		mActionsController.AddAction(parserAction);

	}
	
	void OnFightersLoaded(IUpdateable aUpdateable) {
		
		//were there errors?
		WaitForWWWAction parserAction = (WaitForWWWAction)aUpdateable;
		
		Debug.Log(parserAction.www.text);
		
		// Only a null error parses the reply. On error, the popup shows the failure,
		// Globals.ERROR_NOWWW is called and onFightersLoaded is not raised.
		if(parserAction.www.error == null) {
			mPopup.ChangePopupMessage("Fighters Loaded");
			XMLParser parser = new XMLParser();
			
			
			XMLNode newNode = parser.Parse( parserAction.www.text); 
			XMLNodeList opponentList = newNode.GetNodeList("hub>0>schema>0>field");

			if(onFightersLoaded!=null) {
				onFightersLoaded(opponentList);
			}
		} else {
			mPopup.ChangePopupMessage("Error Loading Fighters");
			Globals.ERROR_NOWWW();
		}
	}
}
