using System;
using System.Collections;

/// <summary>
/// The elements of one tag name under an XMLNode, in document order.
/// </summary>
[Serializable]
public class XMLNodeList : ArrayList
{
	public XMLNodeList()
	{
	}
}
