/*
 * Shared base for the login states: the constructor takes the login screen, the text popup and the
 * actions controller from the argument table, and the three helpers let subclasses show, hide or
 * retitle that popup.
 */
using System.Collections;

public class LoginUDIDBaseState : BasicState
{
	protected LoginUDIDScreen mScreen;
	protected XArmPopupWithText mPopup;
	protected ActionsController mActionsController;
	
	public LoginUDIDBaseState() : base()
	{
	}
	
	public override void Constructor( Hashtable aObject )
	{
		base.Constructor( aObject );
		mScreen = (LoginUDIDScreen)aObject[ "screen" ];
		mPopup = (XArmPopupWithText)aObject[ "popup" ];
		mActionsController = (ActionsController)aObject[ "actionsController" ];
	}
	protected void ShowPopupMessage( )
	{
		mPopup.ShowPopupMessage( );
	}
	
	protected void HidePopupMessage( )
	{
		mPopup.HidePopupMessage( );
	}
	
	protected void ChangePopupMessage( string aText )
	{
		mPopup.ChangePopupMessage( aText );
	}
}
