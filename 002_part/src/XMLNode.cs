/*
 * Hashtable-based XML tree read with '>'-separated paths; the typed getters cast whatever
 * GetObject finds and return null on a type mismatch.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}
	
	public XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}
	
	public string GetValue(string path)
	{
		return GetObject(path) as string;
	}

	/// <summary>
	/// Unescapes twice, so a double-encoded "%2520" comes back as a space.
	/// </summary>
	public string GetUnescapedValue(string path)
	{
		string value = GetObject(path) as string;
		return WWW.UnEscapeURL(WWW.UnEscapeURL(value));
	}
	
	/// <summary>
	/// Walks keys through nested nodes; after a key that yields a list, the next key is parsed as
	/// an integer index, so "a&gt;0&gt;b" reads node "a", list item 0, then its "b". A non-list
	/// value is returned at once.
	/// </summary>
	private object GetObject(string path)
	{
		string[] pathKeys= path.Split(new char[]{'>'});
		
		XMLNode currentNode = this;
		XMLNodeList currentNodesList = null;
		
		bool retrieveFromList = false;
		
		for (int i=0; i<pathKeys.Length; i++)
		{
			if(retrieveFromList)
			{
				currentNode = (XMLNode)currentNodesList[int.Parse(pathKeys[i])];
				retrieveFromList = false;
				
				// if we are done
				if(i==pathKeys.Length-1)
				{
					return currentNode;
				}
				
			}else{
				object retrievingObj = currentNode[pathKeys[i]];
				
				if(retrievingObj is ArrayList)
				{
					currentNodesList = (XMLNodeList)retrievingObj;
					retrieveFromList = true;
				}else
				{
					return retrievingObj;
				}
			}
		}
		
		if(retrieveFromList)
		{
			return currentNodesList;
		}else
		{
			return currentNode;
		}				
	}
}
