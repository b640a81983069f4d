/// <summary>
/// Forwards the instructions screen's skip and main-menu events to this state's own listeners while
/// the state is active: Enter subscribes to the screen, and Exit unsubscribes before base.Exit so
/// presses after leaving are not passed on.
/// </summary>
public class InstructionsState : InstructionsBaseState
{
	public event VoidDelegate onSkip;
	public event VoidDelegate onMainMenu;
	public delegate void VoidDelegate();
	
	public InstructionsState( )
	{
	}
	
	public override void Enter( )
	{
		base.Enter( );
		mScreen.onSkip += this.OnSkip;
		mScreen.onMainMenu += this.OnMainMenu;
	}
	
	protected void OnSkip( )
	{
		if( onSkip != null )
		{
			onSkip( );
		}
	}
	
	protected void OnMainMenu( )
	{
		if( onMainMenu != null )
		{
			onMainMenu( );
		}
	}
	
	protected virtual void OnListChanged( XMLNode aNode )
	{	
	}
	
	public override void Exit( )
	{
		mScreen.onSkip -= this.OnSkip;
		mScreen.onMainMenu -= this.OnMainMenu;
		base.Exit( );
	}
}
