/*
 * Login screen that builds a single login button, centred horizontally, parented to mButtonParent,
 * and raising onLogin when released inside. HideSelectors and ShowSelectors switch the button's
 * touch input off and on, and Hide animates the button away. Each of the other handlers raises its
 * matching event only when that event has subscribers.
 */
using System.Collections;
using UnityEngine;

public class LoginUDIDScreen : XArmScreen
{
	public event VoidDelegate onLogin;
	public event VoidDelegate onLogout;
	public event VoidDelegate onHelp;
	public event VoidDelegate onSettings;
	public event VoidDelegate onBootcamp;
	public event VoidDelegate onQuickfight;
	public delegate void VoidDelegate( );
	
	protected UIButton mLoginButton;
	protected UIButton mQuickFightButton;
	protected UIButton mHelpButton;
	protected UIButton mSettingsButton;
	protected UIButton mBootCampButton;
	
	protected UIObject mButtonParent;
	
	public LoginUDIDScreen() : base()
	{
	}
	
	public override void Constructor( Hashtable aObject )
	{
		base.Constructor( aObject );
		mLoginButton = UIButton.create (GetToolkitByFilename("Login_Up.png"), "Login_Up.png", "Login_Down.png", 0, 0, 1);
		mLoginButton.centerize ();
		mLoginButton.onTouchUpInside += OnLoginPressed;
		// y = -3.2 h / 4 = -0.8 h, so on a 960-pixel-high screen the button sits 768 px down, 80%
		// of the way to the bottom.
		mLoginButton.localPosition = new UnityEngine.Vector3( Screen.width / 2, -3.2f * Screen.height / 4, 0 );
		mButtonParent = new UIObject();
		mLoginButton.parentUIObject = mButtonParent;
		
		// Runs after positioning and parenting so the button animates in at its final place.
		Globals.BUTTON_SETTOUCHANIMATIONSANDANIMATE( mLoginButton );
	}
	
	public void SetLoggedInMessage( string aMessage )
	{
	}
	
	public override void Hide( )
	{
		base.Hide();
		Globals.BUTTON_ANIMATEREMOVE( mLoginButton );
	}
	
	public void HideSelectors()
	{
		mLoginButton.touchEnabled = false;
	}
	
	public void ShowSelectors( )
	{
		mLoginButton.touchEnabled = true;
	}
	
	void OnLoginPressed( UIButton u )
	{
		if( onLogin != null )
		{
			onLogin();
		}
	}
	
	void OnSettingsPressed( UIButton u )
	{
		if( onSettings != null )
		{
			onSettings();
		}
	}
	
	void OnHelpPressed( UIButton u )
	{
		if( onHelp != null )
		{
			onHelp();
		}
	}
	
	void OnLogoutPressed( UIButton u )
	{
		if( onLogout != null )
		{
			onLogout();
		}
	}
	
	void OnBootcampPressed( UIButton u )
	{
		if( onBootcamp != null )
		{
			onBootcamp();
		}
	}
	
	void OnQuickFightPressed( UIButton u )
	{
		if( onQuickfight != null )
		{
			onQuickfight();
		}
	}
}
