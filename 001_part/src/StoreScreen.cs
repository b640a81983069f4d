/*
 * Base store screen whose empty selector hooks let subclasses toggle their input.
 */
using UnityEngine;

public class StoreScreen : XArmScreen
{
    public StoreScreen() : 
            base()
    {
    }
    
    public virtual void HideSelectors()
    {
    }
    
    public virtual void ShowSelectors()
    {
    }
}
