using UnityEngine;
using System.Collections;

/// <summary>
/// Extends ScriptableObject and adds IDestroyable; built with CreateInstance, then handed its
/// arguments through Constructor.
/// </summary>
public class BaseScriptable : ScriptableObject, IDestroyable
{
	public BaseScriptable()
	{
	}
	
	public virtual void Constructor(Hashtable aObject)
	{
		
	}
	
	public virtual void DestroyObject()
	{
	}
}
