/*
 * Startup attack frame that reports not attacking and carries FRAMETYPE_ATTACK_STARTUP.
 */
using UnityEngine;
using System.Collections;

public class XArmFrame_AttackStartup : XArmFrame_Attack
{
	public XArmFrame_AttackStartup () : base()
	{
	}
	
    /// <summary>
    /// Each access builds a separate instance through ScriptableObject.CreateInstance, initialized
    /// with a null table.
    /// </summary>
    public static XArmFrame_AttackStartup ATTACKSTARTUP {
        get {
            XArmFrame_AttackStartup attack = ScriptableObject.CreateInstance<XArmFrame_AttackStartup>();
            attack.Constructor(null);
			return attack;
        }
    }
	
    public override void Constructor (System.Collections.Hashtable aObject)
    {
        base.Constructor(aObject);
        mAttacking = false;
        mAttackType = XArmFrameData.FRAMETYPE_ATTACK_STARTUP;
    }
}
