/*
 * Keeps a wrap-around cursor over an XMLNodeList and raises onChange with the selected node after
 * each move.
 */
using UnityEngine;
using System.Collections;
using System;

public class XArmIteratingList : BaseScriptable
{
	public delegate void OnListChanged(XMLNode aNewObject);
	public event OnListChanged onChange;
	protected int mCurrentItem;
	protected XMLNodeList mListOfStuff;

	public int currentItemNumber { get { return mCurrentItem;}}
	/// <summary>
	/// Indexes the list directly, so it needs Constructor to have stored the list first.
	/// </summary>
	public XMLNode currentItemInfo { get { return (XMLNode)mListOfStuff[mCurrentItem];}}
	
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		mListOfStuff = (XMLNodeList)aObject["list"];
		if(onChange != null)
			onChange((XMLNode)mListOfStuff[mCurrentItem]);
	}
	
	/// <summary>
	/// Wraps by reset, not modulo: with 5 items, 7 becomes 0 and -3 becomes 4.
	/// </summary>
	public virtual void SelectItem(int aItem)
	{
		mCurrentItem = aItem;
		if(mCurrentItem >= mListOfStuff.Count)
		{
			mCurrentItem = 0;
		}
		
		if(mCurrentItem < 0)
		{
			mCurrentItem = mListOfStuff.Count - 1;
		}
		if(onChange != null)
			onChange((XMLNode)mListOfStuff[mCurrentItem]);
	}
	
	/// <summary>
	/// Raises onChange for the current item again without moving it.
	/// </summary>
	public virtual void ResendSelectItem()
	{
		if(onChange != null)
			onChange((XMLNode)mListOfStuff[mCurrentItem]);
	}
	
	public virtual void NextItem()
	{
		// Stepping past the last item returns to 0; PreviousItem steps from 0 to the last.
		mCurrentItem++;
		if(mCurrentItem >= mListOfStuff.Count)
		{
			mCurrentItem = 0;
		}
		if(onChange != null)
			onChange((XMLNode)mListOfStuff[mCurrentItem]);
	}
	
	public virtual void PreviousItem()
	{
		mCurrentItem --;
		if(mCurrentItem < 0)
		{
			mCurrentItem = mListOfStuff.Count - 1;
		}
		if(onChange != null)
			onChange((XMLNode)mListOfStuff[mCurrentItem]);
	}
	
}
