/*
 * Spawns a fighter model from an XML node, places it under this object with a fixed local pose,
 * and dresses it with the outfit indices the node gives. It then plays one random clip from
 * animationList, either at once or half a second later.
 */
using UnityEngine;
using System;

public class ChooseOpponentGuy : BackNextSettable
{
	
	public bool instantAnimate;
	public string[] animationList;
	protected XArmCustomizer mCustomizer;
	protected GameObject mPuppet;
	
	public ChooseOpponentGuy ()
	{
		
	}
	
	public override void SetupFromXmlNode (XMLNode aNode)
	{
		mPuppet = (GameObject)GameObject.Instantiate(XArmPlayersFighter.GETBASEFIGHTER(aNode.GetUnescapedValue("@fighter_basemodel")));
		mPuppet.transform.parent = transform;
		mPuppet.transform.localRotation = Quaternion.Euler(new Vector3(0,345.7636f,0));
		mPuppet.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		mPuppet.transform.localPosition = new Vector3(-0.31f,0.54f,0.5f);
		mCustomizer = mPuppet.GetComponent<XArmCustomizer>();
		// int.Parse throws if an outfit attribute is missing or not a whole number, and that stops
		// setup before the animation is scheduled.
		mCustomizer.SetShorts(int.Parse(aNode.GetValue("@fighter_shorts")));
		mCustomizer.SetShirt(int.Parse(aNode.GetValue("@fighter_shirt")));
		mCustomizer.SetBoots(int.Parse(aNode.GetValue("@fighter_boots")));
		mCustomizer.SetGloves(int.Parse(aNode.GetValue("@fighter_gloves")));
		
		// Invoke finds BustOutTemp by its name, so renaming that method breaks only the delayed
		// path.
		if(!instantAnimate)
			Invoke("BustOutTemp",0.5f);	
		else
			BustOutTemp();		
	}
	
	private void BustOutTemp()
	{
		// Random.Range with int bounds excludes the maximum, so every index is valid, but an empty
		// animationList makes it throw.
		string aniStr = animationList[UnityEngine.Random.Range(0,animationList.Length)];
		mPuppet.animation.Play(aniStr);
	}
	
}
