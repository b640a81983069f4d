using System.Text.RegularExpressions;
using System.Xml.Linq;

/// <summary>
/// Parses a server reply into XMLNodes. The result holds each top-level element (a reply may hold
/// several, e.g. boosts, clothes and skillvideos side by side) as an XMLNodeList under its tag name.
/// In every element node the child elements stand the same way, each attribute as a string under
/// "@name", the tag under "_name" and the element's text under "_text":
/// "&lt;hub&gt;&lt;schema&gt;&lt;field id='7'/&gt;&lt;/schema&gt;&lt;/hub&gt;" is read with
/// GetNode("hub>0>schema>0>field>0").GetValue("@id").
/// </summary>
public class XMLParser
{
	public XMLParser()
	{
	}
	
	public XMLNode Parse(string aContent)
	{
		string body = Regex.Replace(aContent, @"^\s*<\?xml[^>]*\?>", "");
		return ToNode(XElement.Parse("<root>" + body + "</root>"));
	}
	
	private XMLNode ToNode(XElement aElement)
	{
		XMLNode node = new XMLNode();
		node["_name"] = aElement.Name.LocalName;
		
		foreach(XAttribute attribute in aElement.Attributes())
			node["@" + attribute.Name.LocalName] = attribute.Value;
		
		foreach(XElement child in aElement.Elements())
		{
			XMLNodeList list = node[child.Name.LocalName] as XMLNodeList;
			if(list == null)
			{
				list = new XMLNodeList();
				node[child.Name.LocalName] = list;
			}
			list.Add(ToNode(child));
		}
		
		if(!aElement.HasElements && aElement.Value.Length > 0)
			node["_text"] = aElement.Value;
		
		return node;
	}
}
