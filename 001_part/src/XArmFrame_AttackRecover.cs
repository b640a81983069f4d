/*
 * Recovery attack frame that reports not attacking and carries FRAMETYPE_ATTACK_RECOVER.
 */
using UnityEngine;
using System.Collections;

public class XArmFrame_AttackRecover : XArmFrame_Attack
{
	public XArmFrame_AttackRecover ()
	{
	}
	
    /// <summary>
    /// Every read creates and initializes a new ScriptableObject instance from a null table, so
    /// callers never share one.
    /// </summary>
    public static XArmFrame_AttackRecover ATTACKRECOVER {
        get {
			XArmFrame_AttackRecover attack = ScriptableObject.CreateInstance<XArmFrame_AttackRecover>();
			attack.Constructor(null);
            return attack;
        }
    }
	
    public override void Constructor (System.Collections.Hashtable aObject)
    {
        base.Constructor(aObject);
        mAttacking = false;
		mAttackType = XArmFrameData.FRAMETYPE_ATTACK_RECOVER;
    }
}
