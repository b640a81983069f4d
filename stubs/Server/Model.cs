// A plain stand-in for the game's server: what it keeps in memory (players, fighters, bouts) and
// the XML each is sent as.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace XArmServer
{
	public class Player
	{
		public int Id;
		public string Udid;
		public string FacebookId = "";
		public string FirstName = "";
		public string LastName = "";
		public string Email = "";
		public string Gender = "";
		public int Credits;
		/// <summary>A computer opponent from the catalogue, not a device's player.</summary>
		public bool Computer;
		public List<int> SkillVideos = new List<int>();
		public List<int> Clothing = new List<int>();
		public List<int> StatVideos = new List<int>();
		public List<int> Boosts = new List<int>();
		public Fighter Fighter;

		/// <summary>The player as XArmPlayer reads it: xarm_player_* attributes, with one
		/// &lt;video&gt; child per owned skill video and one &lt;clothing&gt; child per owned item.</summary>
		public XElement ToField()
		{
			XElement field = new XElement("field",
				new XAttribute("xarm_player_id", Id),
				new XAttribute("xarm_player_udid", Udid ?? ""),
				new XAttribute("xarm_player_facebookid", FacebookId),
				new XAttribute("xarm_player_firstname", FirstName),
				new XAttribute("xarm_player_lastname", LastName),
				new XAttribute("xarm_player_email", Email),
				new XAttribute("xarm_player_gender", Gender),
				new XAttribute("xarm_player_xarmcredits", Credits));
			foreach(int video in SkillVideos)
				field.Add(new XElement("video", new XAttribute("xarm_players_to_skill_videos_video_id", video)));
			foreach(int item in Clothing)
				field.Add(new XElement("clothing", new XAttribute("xarm_players_to_clothing_clothing_id", item)));
			return field;
		}
	}

	public class Fighter
	{
		/// <summary>Attributes kept as whole numbers (stats, record, xp and outfit ids, -1 for none).</summary>
		public static readonly string[] NUMBERS = {
			"fighter_xp", "fighter_wins", "fighter_losses",
			"fighter_stamina", "fighter_strength", "fighter_punching", "fighter_kicking", "fighter_mental",
			"fighter_shirt", "fighter_tattooupper", "fighter_tattoolower", "fighter_boots", "fighter_shorts",
			"fighter_hair", "fighter_gloves" };
		/// <summary>Attributes the game reads through GetUnescapedValue (URL-unescaped twice).</summary>
		public static readonly string[] TEXTS = { "fighter_firstname", "fighter_lastname", "fighter_nickname", "fighter_style" };

		public int Id;
		public int Owner;
		public string BaseModel;
		public Dictionary<string, int> Numbers = new Dictionary<string, int>();
		public Dictionary<string, string> Texts = new Dictionary<string, string>();

		public Fighter()
		{
			foreach(string name in NUMBERS)
				Numbers[name] = name.EndsWith("xp") || name.EndsWith("wins") || name.EndsWith("losses") ? 0 : -1;
			foreach(string name in TEXTS)
				Texts[name] = "";
		}

		/// <summary>
		/// Sets each fighter_* value that aValues holds. Returns the name of a value that is not a
		/// whole number (and changes nothing then), or null.
		/// </summary>
		public string Update(IDictionary<string, string> aValues)
		{
			foreach(string name in NUMBERS)
				if(aValues.TryGetValue(name, out string value) && !int.TryParse(value, out _))
					return name;
			foreach(string name in NUMBERS)
				if(aValues.TryGetValue(name, out string value))
					Numbers[name] = int.Parse(value);
			foreach(string name in TEXTS)
				if(aValues.TryGetValue(name, out string value))
					Texts[name] = value;
			return null;
		}

		/// <summary>
		/// The fighter as XArmPlayersFighter reads it. Its texts are URL-escaped twice, the exact
		/// inverse of the game's double unescaping, so any name the player types comes back whole.
		/// </summary>
		public XElement ToField()
		{
			XElement field = new XElement("field",
				new XAttribute("fighter_id", Id),
				new XAttribute("fighter_owner", Owner),
				new XAttribute("fighter_basemodel", BaseModel));
			foreach(string name in TEXTS)
				field.Add(new XAttribute(name, Uri.EscapeDataString(Uri.EscapeDataString(Texts[name]))));
			foreach(string name in NUMBERS)
				field.Add(new XAttribute(name, Numbers[name]));
			return field;
		}
	}

	public class Bout
	{
		public int Id;
		public Dictionary<string, string> Values;

		public XElement ToField()
		{
			XElement field = new XElement("field", new XAttribute("bout_id", Id));
			foreach(string name in new[] { "xarm_player_id", "xarm_opponent_id", "xarm_player_score", "xarm_opponent_score", "xarm_decision", "xarm_winner_id", "fighter_id" })
				field.Add(new XAttribute(name, Values.TryGetValue(name, out string value) ? value : ""));
			return field;
		}
	}

	public class Reply
	{
		public int Status;
		public string ContentType = "text/xml; charset=utf-8";
		public byte[] Body;
	}
}
