using UnityEngine;
using System.Collections;

/// <summary>
/// Base for fighter controllers; it holds the controlled puppet and its opponent and passes
/// commands on.
/// </summary>
public class PuppetController : UpdateableObject
{
	protected Puppet mPuppet;
	protected Puppet mOpponent;
	
	protected int mLastCommandLength;

	protected PuppetState mOpponentCurrentState;
	
	/// <summary>
	/// The initial value only needs to differ from every real command so that the first SendCommand
	/// always reaches the puppet.
	/// </summary>
	protected string mLastCommand = "LastCommand";

	protected int mOpponentCurrentStateType;

	public override void Constructor(Hashtable aObject){
		base.Constructor(aObject);
		
		mPuppet = (Puppet)aObject["puppet"];
		mOpponent = (Puppet)aObject["opponent"];
	}

	public override void Execute (int aStep){

	}
	
	/// <summary>
	/// Repeating the same command only increments mLastCommandLength; the puppet receives each
	/// command once until a different one is sent.
	/// </summary>
	protected void SendCommand( string aCommand )
	{
		if ( mLastCommand != aCommand )
		{
			mLastCommandLength = 0;
			mLastCommand = aCommand;
				
			mPuppet.Command( aCommand );
		}
		else 
		{
			mLastCommandLength++;
		}
	}
}
