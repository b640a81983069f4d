/*
 * Builds the instructions screen UI: a header that fades in at the top left, and a skip button in
 * the bottom-right corner whose press raises onSkip. TitleMode hides the skip button and FightMode
 * animates it in. Hide removes the button and fades the header out.
 */
using System.Collections;
using UnityEngine;

public class InstructionsScreen : XArmScreen
{
	public event VoidDelegate onSkip;
	public event VoidDelegate onMainMenu;
	public delegate void VoidDelegate();
	
	protected UISprite mTitle;
	protected UIButton mSkipButton;
	protected UIButton mMainMenuButton;
	protected XArmBackNextSelector mBackNextSelector;
	
	public InstructionsScreen() : base()
	{

	}
	
	public override void Constructor( Hashtable aObject )
	{
		base.Constructor( aObject );
		
		mTitle = GetToolkitByFilename("Header_Instructions.png").addSprite("Header_Instructions.png", 0, 0 );
		mTitle.positionFromTopLeft( 0, 0 );
		// Alpha goes from 0 to 1 over one second; Hide reverses it over half a second.
		mTitle.alphaFromTo( 1f, 0f, 1f, Easing.Sinusoidal.easeOut );

		
		mSkipButton = UIButton.create (GetToolkitByFilename("Skiptofight_Up.png"), "Skiptofight_Up.png", "Skiptofight_Down.png", 0, 0);
		mSkipButton.centerize ();
		// The sprite is centred, so subtracting half its size puts its edges on the right and
		// bottom screen edges (y runs negative downward).
		mSkipButton.position = new Vector3( Screen.width - mSkipButton.width / 2, -Screen.height + mSkipButton.height / 2, 0 );
		mSkipButton.onTouchUpInside += OnSkipPressed;
	}
	
	public void TitleMode()
	{
		mSkipButton.hidden = true;
	}
	
	public void FightMode()
	{
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE( mSkipButton );
	}
		
	void OnSkipPressed( UIButton u )
	{
		if( onSkip != null )
		{
			onSkip();
		}
	}
	
	void OnMainMenuPressed( UIButton u )
	{
		if( onMainMenu != null )
		{
			onMainMenu();
		}
	}
	
	public XArmBackNextSelector selector
	{
		get { return mBackNextSelector; }
	}
	
	public override void Hide( )
	{
		base.Hide();
		Globals.BUTTON_ANIMATEREMOVE( mSkipButton );
		mTitle.alphaFromTo( .5f, 1f, 0f, Easing.Sinusoidal.easeOut );
	}
}
