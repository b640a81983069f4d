/*
 * Coroutine that yields each frame until the request is done, then hands it to the callback when
 * one is given.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Www extensions.
/// </summary>
public static class WWWExtensions
{
	public delegate void WWWCallback(WWW aWww);
	public static IEnumerator LoadWaitAndCall(this WWW aWww, string aLink, WWWForm aForm, WWWCallback aCallBack)
	{
		while(!aWww.isDone)
		{
			yield return null;
		}
		
		if(aCallBack != null)
			aCallBack(aWww);
	}
}
