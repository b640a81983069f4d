/*
 * Base for instructions states: the constructor takes the shared actions controller and
 * InstructionsScreen from the argument table for subclasses to use.
 */
using System.Collections;

public class InstructionsBaseState : BasicState
{
	protected ActionsController mActionsController;
	protected InstructionsScreen mScreen;
	
	public InstructionsBaseState( )
	{
	}
	
	public override void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		mActionsController = (ActionsController)aObject[ "actionsController" ];
		mScreen = (InstructionsScreen)aObject[ "screen" ];
	}
}
