/*
 * Base frame data holding integer frame-type codes: attack phases 0, 1, 2 and 4, idle 3; its
 * constructor does nothing.
 */
using UnityEngine;

public class XArmFrameData : FrameData
{
	#region Attack constants
		public const int FRAMETYPE_ATTACK_ATTACKING = 0;
		public const int FRAMETYPE_ATTACK_STARTUP = 1;
		public const int FRAMETYPE_ATTACK_RECOVER = 2;
		public const int FRAMETYPE_ATTACK_HOLD = 4;
	#endregion
	
	#region Idle Constant
		public const int FRAMETYPE_IDLE_IDLE = 3;
	#endregion
	
	public XArmFrameData ()
	{
		
	}
}
