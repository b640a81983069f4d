/*
 * Joins and splits delimited strings: Pack writes each element's string form with the delimiter
 * only between elements, so [1, "x"] with "," gives "1,x", and a null or empty list gives an empty
 * string.
 */
using System;
using System.Collections;
using UnityEngine;

public class ArrayPacker {

	public static string Pack(ArrayList aArray, string aDelimiter)
    	{
		string str = string.Empty;
		
		if(aArray == null || aArray.Count == 0)
			return string.Empty;
        	
		for(int i = 0; i < aArray.Count; i++)
		{
			if(i < aArray.Count - 1)
				str += aArray[i] + aDelimiter;
			else
				str += aArray[i];
		}
			
		return str;
	}

	public static ArrayList Unpack(string str, string delimiter)
	{
		if(str == string.Empty)
			return new ArrayList();
			
            
            	// Empty entries are kept, so "a,,b" with "," unpacks to three items, the middle
            	// one empty.
            	string[] tempArray = str.Split(new string[] { delimiter }, StringSplitOptions.None);
		ArrayList finalArray = new ArrayList();
		
		for (int i = 0; i < tempArray.Length; i++)
			finalArray.Add(tempArray[i]);
			
		return finalArray;
	}
}
