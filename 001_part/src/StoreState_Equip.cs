/*
 * Runs the clothing section of the store, where the fighter model is previewed in boots, shorts,
 * shirt and gloves and new items are bought. Constructor takes the scene objects from the
 * Hashtable, and Enter adds the handlers and replays the current selection. Choosing a category
 * moves the camera to that body part, choosing an item previews it and equips it if owned, and a
 * completed purchase records, equips and caches it. Exit syncs worn items and credits, saves both
 * caches and tears the preview down.
 */
using UnityEngine;
using System.Collections;


public class StoreState_Equip : StoreState
{
	
	public delegate void VoidDelegate();
	
	protected Transform mCenterTransform;
	protected Transform mBootsTransform;
	protected Transform mShortsTransform;
	protected Transform mShirtTransform;
	protected Transform mGlovesTransform;
	protected StoreScreen_Equip mEquipScreen;
	protected XArmCustomizer mCustomizer;
	protected Camera mCamera;
	
	public StoreState_Equip() : base()
	{
	}
	
	/// <summary>
	/// Each key must hold the named type or the cast throws. The buy handler is attached here once,
	/// while the other screen handlers are attached in Enter.
	/// </summary>
	public override void Constructor (Hashtable aObject)
	{
		base.Constructor (aObject);
		mEquipScreen = (StoreScreen_Equip)mScreen;
		mCenterTransform = (Transform)aObject["centerTransform"];
		mBootsTransform = (Transform)aObject["bootsTransform"];
		mShortsTransform = (Transform)aObject["shortsTransform"];
		mShirtTransform = (Transform)aObject["shirtTransform"];
		mGlovesTransform = (Transform)aObject["glovesTransform"];
		mCustomizer = (XArmCustomizer)aObject["customizer"];
		mCamera = (Camera)aObject["camera"];
		mEquipScreen.onBuyPressed += OnCheckPlayerCreds;
	}
	
	public override void Enter ()
	{
		base.Enter ();
		mEquipScreen.onCategoryUpdated += OnCategoryUpdated;
		mEquipScreen.onClothingUpdated += OnClothingUpdated;
		
		// Calling both handlers directly applies the current selection on entry, since the events
		// fire only when the screen changes.
		OnCategoryUpdated( mEquipScreen.currentCategory );
		OnClothingUpdated( mEquipScreen.currentItem );
		
		if( !XArmAppSettings.POPUP_HASSHOWNPOPUP_MARKASSHOWN(XArmAppSettings.POPUP_CUSTOMIZE) )
		{
			ShowInformationPopup(XArmAppSettings.POPUPMESSAGE_CUSTOMIZE);
		}
	}
	
	public override void Exit ()
	{
		// The worn clothing ids and the player's credits go into one sync request. Both objects
		// are then cached before the handlers are removed and the customizer is destroyed.
		string boots = Globals.XARM_PLAYERSFIGHTER.boots + "";
		string shirt = Globals.XARM_PLAYERSFIGHTER.shirt + "";
		string gloves = Globals.XARM_PLAYERSFIGHTER.gloves + "";
		string shorts = Globals.XARM_PLAYERSFIGHTER.shorts + "";
		
		Hashtable updateFighterApiValues = new Hashtable()
		{
			{"fighter_id",Globals.XARM_PLAYERSFIGHTER.fighterId},
			{"fighter_boots", boots},
			{"fighter_shirt", shirt},
			{"fighter_gloves", gloves},
			{"fighter_shorts", shorts}
		};
		
		Hashtable updatePlayerSyncValues = new Hashtable()
		{
			{"xarm_player_id", Globals.XARM_PLAYER.playerid},
			{"xarm_player_xarmcredits", Globals.XARM_PLAYER.credits+""}
		};
		
		XArmApiRequest updateApiCall = new XArmApiRequest();
		
		Hashtable updateApiCallParams = new Hashtable()
		{
			{"link", "http://game.example/admin/project/xarmrequests/xarmapi_user_SyncPlayersFighter.php"},
			{"sync",true},
			{"apiValues",updateFighterApiValues},
			{"syncValues",updatePlayerSyncValues}
		};
		
		updateApiCall.Constructor(updateApiCallParams);
		
		Globals.XARM_PLAYER.SaveToCache();
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
		
		mEquipScreen.onBuyPressed -= OnCheckPlayerCreds;
		mEquipScreen.onCategoryUpdated -= OnCategoryUpdated;
		mEquipScreen.onClothingUpdated -= OnClothingUpdated;
		mCustomizer.DestroyObject();
		mCenterTransform = null;
		mBootsTransform = null;
		mShirtTransform = null;
		mGlovesTransform = null;
		mCamera = null;
		mEquipScreen = null;
		base.Exit ();
	}
	
	public override void Execute (int aStep)
	{
		base.Execute (aStep);
		// The credits popup is ticked every step. A touch drag turns the preview's root about Y by
		// -0.3 degrees per pixel of horizontal movement, so 10 pixels right gives -3 degrees;
		// without a touch it spins 0.6 degrees per step.
		mBuyMoreCreditsPopup.Execute(aStep);
		if( mCustomizer != null )
		{
			if( Input.touches.Length > 0 )
			{
				mCustomizer.transform.root.Rotate(0,((Input.touches[0].deltaPosition.x)*-1)*.3f,0);
			}
			else
			{
				mCustomizer.transform.root.Rotate(new Vector3(0,.6f,0));
			}
		}
	}
	
	private void OnCheckPlayerCreds()
	{
		int cost = int.Parse( mEquipScreen.currentItem.GetValue("@clothing_cost") );
		if( cost > mCredits.credits )
		{
			StoreStatePurchaseMoreCredits("You do not have enough credits\nto purchase this item.\n\nPurchase X Credits?\n100 Credits = $.99", OnCheckPlayerCreds, null);
		}
		else
		{
			OnChose();
		}
	}
	
	private void OnCategoryUpdated( XMLNode aNode )
	{
		Vector3 newPosition = new Vector3();
		
		// The worn ids are parsed from the fighter on every call, so int.Parse throws if any of
		// them is not a number.
		int boots = int.Parse(Globals.XARM_PLAYERSFIGHTER.boots);
		int shirt = int.Parse(Globals.XARM_PLAYERSFIGHTER.shirt);
		int gloves = int.Parse(Globals.XARM_PLAYERSFIGHTER.gloves);
		int shorts = int.Parse(Globals.XARM_PLAYERSFIGHTER.shorts);
		
		// The category slug picks the worn item to select and the camera target. An unmatched slug
		// leaves the selection as it is and newPosition at the zero vector.
		switch( aNode.GetValue("@category_slug") )
		{
			case XArmCustomizer.CATEGORY_BOOTS:
				mEquipScreen.SetItemByItemId( boots );
				newPosition = mBootsTransform.position;
			break;
			case XArmCustomizer.CATEGORY_GLOVES:
				mEquipScreen.SetItemByItemId( gloves );
				newPosition = mGlovesTransform.position;
			break;
			case XArmCustomizer.CATEGORY_SHIRT:
				Debug.Log("SHIRT _ " + shirt);
				mEquipScreen.SetItemByItemId( shirt );
				newPosition = mShirtTransform.position;
			break;
			case XArmCustomizer.CATEGORY_SHORTS:
				mEquipScreen.SetItemByItemId( shorts );
				newPosition = mShortsTransform.position;
			break;
		}
		
		Debug.Log(mCustomizer);
		// All four worn items are reapplied to the customizer, which replaces any unowned item
		// previewed before the category changed.
		mCustomizer.SetShirt( shirt );
		mCustomizer.SetBoots( boots );
		mCustomizer.SetGloves( gloves );
		mCustomizer.SetShorts( shorts );
		
		// The camera glide is queued on the actions controller, from the camera's current position
		// to the chosen transform at speed 0.05.
		Move3dObjectToVectorAction action = ScriptableObject.CreateInstance<Move3dObjectToVectorAction>();
		action.Constructor
		(
			new Hashtable(){
				{"transform",mCamera.transform},
				{"start",mCamera.transform.position},
				{"end",newPosition},
				{"speed",0.05f}
			}
		);
		
		mActionsController.AddAction(action);
		
	}
	
	private void OnClothingUpdated( XMLNode aNode )
	{
		Globals.FLURRY_LOGFLURRYCALL("Clothing - View Item");
		
		// A node without a clothing id is treated as id -1 with cost 0.
		int id = -1;
		string type = mEquipScreen.currentCategory.GetValue("@category_slug");
		
		if( aNode.GetValue("@clothing_id") != null )
		{
			id = int.Parse( aNode.GetValue("@clothing_id") );
			mEquipScreen.SetCost( int.Parse( aNode.GetValue("@clothing_cost") ) );
		}
		else
		{
			mEquipScreen.SetCost( 0 );
		}
		
		// An owned item is also equipped on the fighter at once, so browsing owned items changes
		// what is worn. An unowned item is only previewed.
		if( Globals.XARM_PLAYER.OwnsClothing( id ) )
		{
			Debug.Log("You do own " + id + " : " + type);
			Globals.XARM_PLAYERSFIGHTER.setClothingItem( id, type );
			mEquipScreen.SetCostMessage("BOUGHT");
			mEquipScreen.HideBuyButton();
		}
		else
		{
			Debug.Log("You do not own " + id);
			mEquipScreen.ShowBuyButton();
		}
		
		mCustomizer.SetItem(id, type);
	}
	
	private void OnChose()
	{
		int cost = int.Parse( mEquipScreen.currentItem.GetValue("@clothing_cost") );
		StoreStatePurchaseItem(cost, "http://game.example/admin/project/xarmrequests/xarmapi_purchase_PurchaseClothing.php", "Are you sure you'd like to spend\n" + cost + " to purchase this item?");
	}
	
	protected override Hashtable OnStoreStateSetApiValues (Hashtable apiValues)
	{
		apiValues.Add("clothing_id", mEquipScreen.currentItem.GetValue("@clothing_id"));
		apiValues.Add("clothing_cost", mEquipScreen.currentItem.GetValue("@clothing_cost"));
		apiValues.Add("salt", XArmSecurity.SECURITY_GETSALT());
		return apiValues;
	}
	
	protected override void OnStoreStatePurchaseComplete ()
	{
		Globals.FLURRY_LOGFLURRYCALL("Clothing - Purchase Item");
		
		// After the base handling, the id is added to the player's purchases and equipped, and
		// both objects are cached. Rerunning OnClothingUpdated then finds the item owned, shows
		// BOUGHT and hides the buy button.
		base.OnStoreStatePurchaseComplete ();
		int id = int.Parse( mEquipScreen.currentItem.GetValue("@clothing_id") );
		string type = mEquipScreen.currentItem.GetValue("@category_slug");
		Globals.XARM_PLAYER.AddPurchasedClothingById( id );
		Globals.XARM_PLAYER.SaveToCache();
		Globals.XARM_PLAYERSFIGHTER.setClothingItem( id, type );
		Globals.XARM_PLAYERSFIGHTER.SaveToCache();
		OnClothingUpdated( mEquipScreen.currentItem );
	}
}
