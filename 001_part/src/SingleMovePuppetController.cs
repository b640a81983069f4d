/*
 * Sends theMove on about one call in a hundred, otherwise the blank command.
 */
using UnityEngine;


public class SingleMovePuppetController : PuppetController
{
	public string theMove;
	
	void Execute()
	{
		// Random.Range(0,100) returns 0 to 99, so only 99 passes.
		if ( Random.Range(0,100) > 98 )
		{
			SendCommand( theMove );
		}
		else
		{
			SendCommand( PuppetCommands.COMMAND_BLANK );
		}
	}
	
}
