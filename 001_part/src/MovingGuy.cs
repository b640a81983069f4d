/*
 * Spawns a customised fighter puppet from an XML node and plays a random animation on it.
 * SetupFromXmlNode creates the base fighter named by the node, parents it under this object with a
 * fixed pose, and applies the shorts, shirt and boots indices. It then runs BustOutTemp either at
 * once or after half a second, depending on instantAnimate.
 */
using System;
using UnityEngine;


public class MovingGuy : BackNextSettable
{
    public bool instantAnimate = false;
    public string[] animationList;

    protected XArmCustomizer mCustomizer;
    protected GameObject mPuppet;

    public MovingGuy()
    {
    }

    public override void SetupFromXmlNode(XMLNode aNode)
    {
        Debug.Log(aNode);
        mPuppet = (GameObject)GameObject.Instantiate(XArmPlayersFighter.GETBASEFIGHTER(aNode.GetUnescapedValue("@base_fighter_id")));
        mPuppet.transform.parent = transform;
        mPuppet.transform.localRotation = Quaternion.Euler(new Vector3(0,130.424f,0));
        mPuppet.transform.localScale = new Vector3(.9f,.9f,.9f);
        mPuppet.transform.localPosition = new Vector3(0.776485f,0.2379621f,-0.6406736f);

        mCustomizer = mPuppet.GetComponent<XArmCustomizer>();
        // int.Parse throws if any of these attributes is missing or is not a whole number.
        mCustomizer.SetShorts(int.Parse(aNode.GetValue("@base_fighter_shorts")));
        mCustomizer.SetShirt(int.Parse(aNode.GetValue("@base_fighter_shirt")));
        mCustomizer.SetBoots(int.Parse(aNode.GetValue("@base_fighter_boots")));

        Debug.Log(aNode.GetUnescapedValue("@base_fighter_id"));

        if(!instantAnimate)
        {
            Invoke("BustOutTemp", .5f);
        }
        else
        {
            BustOutTemp();
        }
    }
	
	void BustOutTemp()
	{
		// animationList must hold at least one name; Random.Range with integer bounds leaves out
		// the upper bound, so any index from 0 to Length-1 can be chosen.
		string currentAnimationName = animationList[UnityEngine.Random.Range(0, animationList.Length)];
        mPuppet.animation.Play(currentAnimationName);
	}
}
