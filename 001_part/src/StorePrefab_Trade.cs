/*
 * Builds a posed fighter puppet for a trade item. It clones the fighter returned for the node's
 * base fighter id and parents it here with a fixed local rotation, scale and position. It then
 * dresses it through its customizer from the shorts, shirt and boots indices. Finally it plays one
 * clip picked at random from animationList, at once or half a second later.
 */
using System;
using UnityEngine;

public class StorePrefab_Trade : BackNextSettable
{
    
    public bool instantAnimate;
    
    public string[] animationList;
    
    protected XArmCustomizer mCustomizer;
    protected GameObject mPuppet;
    
    
    public StorePrefab_Trade() : 
            base()
    {
    }
    
    public override void SetupFromXmlNode(XMLNode aNode)
    {
        Debug.Log(aNode);
        mPuppet = (GameObject)UnityEngine.Object.Instantiate(XArmPlayersFighter.GETBASEFIGHTER(aNode.GetUnescapedValue("@base_fighter_id")));
        mPuppet.transform.parent  = transform;
        mPuppet.transform.localRotation = Quaternion.Euler(new Vector3(0.0F, 130.424F, 0.0F));
        mPuppet.transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f);
        mPuppet.transform.localPosition = new Vector3(-0.7142219f,-1.923578f,-0.6168101f);
        mCustomizer = mPuppet.GetComponent<XArmCustomizer>();
        mCustomizer.SetShorts(int.Parse(aNode.GetValue("@base_fighter_shorts")));
        mCustomizer.SetShirt(int.Parse(aNode.GetValue("@base_fighter_shirt")));
        mCustomizer.SetBoots(int.Parse(aNode.GetValue("@base_fighter_boots")));        
        Debug.Log(aNode.GetUnescapedValue("@base_fighter_id"));
        // Invoke finds the method by its name string, so renaming BustOutTemp breaks only the
        // delayed path.
        if(!instantAnimate)
            Invoke("BustOutTemp", 0.5f);
        else
            BustOutTemp();
    }
    
    private void BustOutTemp()
    {
        // The integer Range excludes its upper bound, so any index from 0 to Length-1 can be
        // picked; the list must hold at least one name.
        string lCurrent  = animationList[UnityEngine.Random.Range(0, animationList.Length)];
        mPuppet.animation.Play(lCurrent);
    }
}
