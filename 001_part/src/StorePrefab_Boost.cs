/*
 * Loads a prefab named by the node's boost slug from Resources and, if one exists, clones it as a
 * child of this item, offset in local space from the prefab's own position by a fixed vector.
 */
using System;
using UnityEngine;

public class StorePrefab_Boost : BackNextSettable
{
    protected GameObject mDynamicGameObject;
    
    
    public StorePrefab_Boost() : 
            base()
    {
    }
    
    public override void SetupFromXmlNode(XMLNode aNode)
    {
        UnityEngine.Object dynamicPrefab = Resources.Load("XArmWorlds/XArmBoostsWorld/Prefabs/" + aNode.GetUnescapedValue("@boost_slug"));
        // A slug with no matching resource leaves the item without a model.
        if(dynamicPrefab)
        {
            mDynamicGameObject = (GameObject)UnityEngine.Object.Instantiate(dynamicPrefab, ((GameObject)dynamicPrefab ).transform.position, ((GameObject)dynamicPrefab ).transform.rotation);
            mDynamicGameObject.transform.parent = base.transform;
            mDynamicGameObject.transform.localPosition = ((GameObject)dynamicPrefab ).transform.position - new Vector3( 1.7f, .22f, -1.7f);
        }
        
    }
}
