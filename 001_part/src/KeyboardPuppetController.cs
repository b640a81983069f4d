/*
 * Keyboard-driven puppet controller that keeps a bounded history of key codes; Awake zeroes the
 * inherited repeat counter before resetting that history.
 */
using UnityEngine;
using System.Collections;


public class KeyboardPuppetController : PuppetController 
{
	protected int mKeyboardResetTime = 5;
	protected int mKeyboardCurrentTime; 
	
	protected int mKeyboardArrayMaxLength = 50;
	protected ArrayList mKeyboardCommandList;
	
	protected ArrayList mReducedKeyboardCommandList;
	
	protected int mMultiKeyTimer;
	
	
	void Awake()
	{
		mLastCommandLength = 0;
		
		ResetKeyCommandList();
	}
	
	void ResetKeyCommandList()
	{
	}
	
	IEnumerator WaitAndCheckDoubleKeys()
	{
		yield return new WaitForSeconds(10.15f);
	}
	
	/// <summary>
	/// Appends then trims from the front, so at most mKeyboardArrayMaxLength codes remain; with 50,
	/// the 51st add drops the oldest.
	/// </summary>
	void AddKeyToCommandList( int aKeyCode )
	{
		mKeyboardCommandList.Add(aKeyCode);
		
		if ( mKeyboardCommandList.Count > mKeyboardArrayMaxLength )
		{
			mKeyboardCommandList.RemoveAt(0);
		}
	}
	
}
