// A plain stand-in for the game's server: the catalogue it serves, read from catalogue.xml.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace XArmServer
{
	public class Catalogue
	{
		public XElement Globals;
		public XElement NewPlayer;
		public int Refund;
		public List<XElement> BaseFighters;
		public List<XElement> Opponents;
		public List<XElement> Boosts;
		public List<XElement> Clothes;
		public List<XElement> SkillVideos;
		public List<XElement> StatVideos;

		public static Catalogue Load(string aPath)
		{
			XElement root = XDocument.Load(aPath).Root;
			return new Catalogue
			{
				Globals = root.Element("globals"),
				NewPlayer = root.Element("newplayer"),
				Refund = (int)root.Element("trade").Attribute("refund"),
				BaseFighters = root.Element("basefighters").Elements().ToList(),
				Opponents = root.Element("opponents").Elements().ToList(),
				Boosts = root.Element("boosts").Elements().ToList(),
				Clothes = root.Element("clothes").Elements().ToList(),
				SkillVideos = root.Element("skillvideos").Elements().ToList(),
				StatVideos = root.Element("statvideo").Elements().ToList(),
			};
		}

		/// <summary>The entry whose attribute aIdName equals aId, or null.</summary>
		public static XElement Find(List<XElement> aList, string aIdName, string aId)
		{
			return aList.FirstOrDefault(entry => (string)entry.Attribute(aIdName) == aId);
		}

		/// <summary>Every icon file name the catalogue's videos name.</summary>
		public bool IsIcon(string aFileName)
		{
			return SkillVideos.Concat(StatVideos).Any(video => (string)video.Attribute("video_icon") == aFileName);
		}
	}
}
