/*
 * Holds one video record read from XML attributes: id, name, icon, date, file and cost, five stats
 * each for winner and loser, and each fighter's id and names. Constructor copies every attribute
 * as an unparsed string, and the properties expose them read-only. The two full-name properties
 * join first and last name with a space.
 */
using UnityEngine;
using System.Collections;

public class XArmStatVideo : BaseScriptable
{
	protected string video_id;
	protected string video_name;
	protected string video_icon;
	protected string video_date;
	protected string video_file;
	protected string video_cost;
	protected string video_winner_stamina;
	protected string video_winner_strength;
	protected string video_winner_punching;
	protected string video_winner_kicking;
	protected string video_winner_mental;
	protected string video_loser_stamina;
	protected string video_loser_strength;
	protected string video_loser_punching;
	protected string video_loser_kicking;
	protected string video_loser_mental;
	protected string winner_id;
	protected string winner_first_name;
	protected string winner_last_name;
	protected string loser_id;
	protected string loser_first_name;
	protected string loser_last_name;
	/// <summary>
	/// Public and not set by Constructor, so they stay false and null until assigned.
	/// </summary>
	public bool betCorrectly;
	public string chosenFighterName;
	/// <summary>
	/// Leaves every field null; only Constructor(Hashtable) fills the record.
	/// </summary>
	public XArmStatVideo(){}

	public string videoId{ get { return video_id;}}
	public string videoName{ get { return video_name;}}
	public string videoIcon{ get { return video_icon;}}
	public string videoDate{ get { return video_date;}}
	public string videoFile{ get { return video_file;}}
	public string cost{ get { return video_cost;}}
	public string winnerStamina{ get { return video_winner_stamina;}}
	public string winnerStrength{ get { return video_winner_strength;}}
	public string winnerPunching{ get { return video_winner_punching;}}
	public string winnerKicking{ get { return video_winner_kicking;}}
	public string winnerMental{ get { return video_winner_mental;}}
	public string loserStamina{ get { return video_loser_stamina;}}
	public string loserStrength{ get { return video_loser_strength;}}
	public string loserPunching{ get { return video_loser_punching;}}
	public string loserKicking{ get { return video_loser_kicking;}}
	public string loserMental{ get { return video_loser_mental;}}
	public string winnerId{ get { return winner_id;}}
	public string winnerFirstname{ get { return winner_first_name;}}
	public string winnerLastname{ get { return winner_last_name;}}
	public string loserId{ get { return loser_id;}}
	public string loserFirstname{ get { return loser_first_name;}}
	public string loserLastname{ get { return loser_last_name;}}
	/// <summary>
	/// A char added to a string concatenates, so "Ann" and "Lee" give "Ann Lee"; a null first name
	/// counts as empty, giving " Lee".
	/// </summary>
	public string winnerFullName{ get { return winner_first_name+' '+winner_last_name;}}
	public string loserFullName{ get { return loser_first_name+' '+loser_last_name;}}
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		// Needs a "videoNode" entry: a missing key throws at the first lookup, a wrong type at the
		// cast. The "@" paths name attributes of that node.
		XMLNode xmlNode = (XMLNode)aObject["videoNode"];
		video_id 			= xmlNode.GetUnescapedValue("@video_id");
		video_name 			= xmlNode.GetUnescapedValue("@video_name");
		video_icon 			= xmlNode.GetUnescapedValue("@video_icon");
		video_date 			= xmlNode.GetUnescapedValue("@video_date");
		video_file 			= xmlNode.GetUnescapedValue("@video_file");
		video_cost 			= xmlNode.GetUnescapedValue("@video_cost");
		video_winner_stamina = xmlNode.GetUnescapedValue("@video_winner_stamina");
		video_winner_strength = xmlNode.GetUnescapedValue("@video_winner_strength");
		video_winner_punching = xmlNode.GetUnescapedValue("@video_winner_punching");
		video_winner_kicking = xmlNode.GetUnescapedValue("@video_winner_kicking");
		video_winner_mental = xmlNode.GetUnescapedValue("@video_winner_mental");
		video_loser_stamina = xmlNode.GetUnescapedValue("@video_loser_stamina");
		video_loser_strength = xmlNode.GetUnescapedValue("@video_loser_strength");
		video_loser_punching = xmlNode.GetUnescapedValue("@video_loser_punching");
		video_loser_kicking = xmlNode.GetUnescapedValue("@video_loser_kicking");
		video_loser_mental = xmlNode.GetUnescapedValue("@video_loser_mental");

		winner_id 			= xmlNode.GetUnescapedValue("@winner_id");
		// The XML names drop the underscore before "name" (winner_lastname, loser_firstname),
		// unlike the fields they fill.
		winner_last_name 	= xmlNode.GetUnescapedValue("@winner_lastname");
		winner_first_name 	= xmlNode.GetUnescapedValue("@winner_firstname");

		loser_id 			= xmlNode.GetUnescapedValue("@loser_id");
		loser_first_name 	= xmlNode.GetUnescapedValue("@loser_firstname");
		loser_last_name 	= xmlNode.GetUnescapedValue("@loser_lastname");
		
		// Runs after every field is set, so the log shows the parsed id, name and winner surname.
		Debug.Log("Created new XArmStatVideo: "+video_id+" : "+video_name+" : "+winnerLastname);
	}
}
