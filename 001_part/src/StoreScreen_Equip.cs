/*
 * Shows a clothing store page that lets the player step through clothing categories and the items
 * in each one. The category list and the category-to-items table come in through Constructor. Each
 * category change reloads the item list and shows its first item, and each item change rewrites
 * the name and description labels. Other code listens to the buy, category and clothing events,
 * and writes back the cost text and the buy button state. The clothing list is only set by
 * UpdateCategory, so it must run before any item navigation, currentItem or SetItemByItemId.
 */
using UnityEngine;
using System.Collections;

public class StoreScreen_Equip : StoreScreen 
{
	protected XArmBackNextSelector mClothingSelector;
	protected XArmBackNextSelector mCategorySelector;
	protected UIGameObject mCurrentCategoryNameUIObject;
	protected UIGameObject mCurrentClothingNameUIObject;
	protected UIGameObject mCurrentClothingDescriptionUIObject;
	protected Hashtable mClothingItemsByCategoryName;
	protected int mCurrentClothingItemNumber;
	protected int mCurrentCategoryNumber;
	protected XMLNodeList mCategoryNameList;
	protected XMLNodeList mCurrentClothingList;
	protected UIButton mBuyButton;

	protected UIGameObject mCost;
	protected UISprite mCostGraphic;
	protected UISprite mMiniBarOfJustice;
	
	public delegate void VoidDelegate();
	public event VoidDelegate onBuyPressed;
	public delegate void OnCategoryUpdated(XMLNode aCurrentCategory);
	public event OnCategoryUpdated onCategoryUpdated;
	public delegate void OnClothingUpdated(XMLNode aClothing);
	public event OnClothingUpdated onClothingUpdated;

	/// <summary>
	/// Reads the list directly at the stored index, so it needs Constructor to have set
	/// mCategoryNameList.
	/// </summary>
	public XMLNode currentCategory { get { return (XMLNode) mCategoryNameList[mCurrentCategoryNumber]; } }
	/// <summary>
	/// Fails until UpdateCategory has loaded a clothing list, which only happens when the items
	/// table was supplied.
	/// </summary>
	public XMLNode currentItem { get { return (XMLNode) mCurrentClothingList[mCurrentClothingItemNumber]; } }

	public override void DestroyObject()
	{
		mClothingSelector.DestroyObject();
		mCategorySelector.DestroyObject();
		mCurrentCategoryNameUIObject.destroy(); 
		mCurrentClothingNameUIObject.destroy(); 
		mCurrentClothingDescriptionUIObject.destroy();
		mBuyButton.destroy();
		mCost.destroy(); mCostGraphic.destroy(); mMiniBarOfJustice.destroy();
		// Listeners are dropped so that no subscriber is called back after the page's objects are
		// gone.
		onBuyPressed = null; onCategoryUpdated = null; onClothingUpdated = null;
		base.DestroyObject();
	}
	
	override public void Constructor(Hashtable aObject)
	{
		base.Constructor(aObject);
		// Both entries are cast without checks, so a value of another type throws here; a missing
		// items table only stops items from loading in UpdateCategory.
		mClothingItemsByCategoryName = (Hashtable) aObject["itemsByCategoryName"];
		mCategoryNameList = (XMLNodeList) aObject["categoryList"];
		
		mClothingSelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mClothingSelector.Constructor( new Hashtable{{"hudToolkit", GetToolkitByFilename("SCROLLNEXT_UP.png")}});
		
		mCategorySelector = ScriptableObject.CreateInstance<XArmBackNextSelector>();
		mCategorySelector.Constructor( new Hashtable{{"hudToolkit", GetToolkitByFilename("ScrollNextSM_UP.png")},
										 			 {"nextButtonUp", "ScrollNextSM_UP.png"},
													 {"nextButtonDown", "ScrollNextSM_Down.png"},
									 				 {"backButtonUp", "ScrollBackSM_Up.png"},
													 {"backButtonDown", "ScrollBackSM_Down.png"}});
		
		mClothingSelector.onBack += OnPreviousItem;
		mClothingSelector.onNext += OnNextItem;
		
		// Places the category arrows a quarter of the screen width apart, centred horizontally and
		// a quarter of the screen down; y runs negative downward in this layout.
		mCategorySelector.SetGap( Screen.width/4);
		mCategorySelector.position = new Vector3(Screen.width/2, -Screen.height/4, 0);
			
		mCurrentCategoryNameUIObject = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.MiddleCenter, TextAlignment.Center, 32);
		// Parents the label to the selector's parent at local zero, so the category name sits
		// between the two arrows and moves with them.
		mCurrentCategoryNameUIObject.parentUIObject = mCategorySelector.parent;
		mCurrentCategoryNameUIObject.localPosition = new Vector3(0,0,0);

		mCurrentClothingNameUIObject = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrBldCnd", Fonts.COLOR_WHITE, TextAnchor.LowerLeft, TextAlignment.Left, 32);
		mCurrentClothingNameUIObject.parentUIObject = mClothingSelector.parent;
		mCurrentClothingNameUIObject.localPosition = new Vector3(20*UI.instance.hdMultiplier, 0, 0);

		mCurrentClothingDescriptionUIObject = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrRoman", Fonts.COLOR_WHITE, TextAnchor.UpperLeft, TextAlignment.Left, 14);
		// Hangs the description under the name label, 3 scaled units below it, so the two text
		// blocks move together.
		mCurrentClothingDescriptionUIObject.parentUIObject = mCurrentClothingNameUIObject;
		mCurrentClothingDescriptionUIObject.localPosition = new Vector3(0, -3*UI.instance.hdMultiplier, 0);
		
		mBuyButton = UIButton.create(GetToolkitByFilename("BuyNow_Up.png"), "BuyNow_Up.png", "BuyNow_Down.png");
		mBuyButton.centerize();
		// Puts the button's centre half its height above the bottom edge, so the button sits flush
		// with the bottom of the screen.
		mBuyButton.position = new Vector3(Screen.width/2, -Screen.height + mBuyButton.height/2, 0);
		mBuyButton.onTouchUpInside += OnBuyPressed;
		

		// COST OF CLOTHING MIMIC
		
		mCost = Fonts.GETTEXTBLOCK(GetUIGameobjectToolkit(), "sqrRoman", Fonts.COLOR_WHITE, TextAnchor.LowerLeft, TextAlignment.Left, 14);

		// Cost text and icon are placed from the description's world position as it is at this
		// point, with offsets scaled by hdMultiplier.
		mCost.position = mCurrentClothingDescriptionUIObject.position + 
							new Vector3(45*UI.instance.hdMultiplier, -22*UI.instance.hdMultiplier, 0);
		mCostGraphic = GetToolkitByFilename("MISC---X-Cost.png").addSprite("MISC---X-Cost.png");
		mCostGraphic.position = mCost.position + new Vector3(-45*UI.instance.hdMultiplier, 8*UI.instance.hdMultiplier, 0);

		mMiniBarOfJustice = GetToolkitByFilename("ItemTag.png").addSprite("ItemTag.png");
		// The whole offset vector is scaled, so (-9, 13) becomes (-18, 26) when hdMultiplier is 2.
		mMiniBarOfJustice.position = mCurrentClothingNameUIObject.position + new Vector3(-9, 13, 0) * UI.instance.hdMultiplier;	

		// Category handlers are attached after every label exists, because UpdateCategory writes
		// to the category, name and description labels.
		mCategorySelector.onBack += OnBackCategory;
		mCategorySelector.onNext += OnNextCategory;
		mCurrentCategoryNumber=0;
		UpdateCategory();
	}

	/// <summary>
	/// Called on the selector's back arrow, but it raises the index and wraps past the end; with 3
	/// categories, index 2 goes to 0.
	/// </summary>
	protected void OnBackCategory()
	{
		mCurrentCategoryNumber++;
		Debug.Log(mCurrentCategoryNumber);
		if (mCurrentCategoryNumber >= mCategoryNameList.Count)
		{
			mCurrentCategoryNumber = 0;
		}
		UpdateCategory();
	}

	/// <summary>
	/// Called on the next arrow, it lowers the index and wraps below zero to the last entry; with 3
	/// categories, index 0 goes to 2.
	/// </summary>
	protected void OnNextCategory()
	{
		mCurrentCategoryNumber--;
		if (mCurrentCategoryNumber < 0)
		{
			mCurrentCategoryNumber = mCategoryNameList.Count -1;
		}
		UpdateCategory();
	}
	
	/// <summary>
	/// Sets the category label, loads that category's items and shows the first one without raising
	/// onClothingUpdated, then raises onCategoryUpdated. Listeners therefore see the new item
	/// already on screen.
	/// </summary>
	public void UpdateCategory()
	{
		XMLNode currentCategory = (XMLNode) mCategoryNameList[mCurrentCategoryNumber];
		string currentCategoryName = currentCategory.GetUnescapedValue("@category_name");
		mCurrentCategoryNameUIObject.client.GetComponent<TextMesh>().text = currentCategoryName;
		
		if (mClothingItemsByCategoryName != null)
		{
			// A name with no entry in the table leaves the list null, and UpdateItem then fails
			// when it indexes it.
			mCurrentClothingList = (XMLNodeList) mClothingItemsByCategoryName[currentCategoryName];
			mCurrentClothingItemNumber = 0;
			UpdateItem(false);
		}
		if (onCategoryUpdated != null)
		{
			onCategoryUpdated(currentCategory);
		}
	}

	/// <summary>
	/// Wraps forward, so with 4 items index 3 goes to 0.
	/// </summary>
	protected void OnNextItem()
	{
		mCurrentClothingItemNumber++;
		if (mCurrentClothingItemNumber >= mCurrentClothingList.Count)
		{
			mCurrentClothingItemNumber = 0;
		}
		UpdateItem();
	}


	/// <summary>
	/// Wraps backward, so with 4 items index 0 goes to 3.
	/// </summary>
	protected void OnPreviousItem()
	{
		mCurrentClothingItemNumber--;
		if (mCurrentClothingItemNumber < 0)
		{
			mCurrentClothingItemNumber = mCurrentClothingList.Count - 1;
		}
		UpdateItem();
	}
	 
	/// <summary>
	/// User navigation uses this overload so that onClothingUpdated is raised.
	/// </summary>
	public void UpdateItem()
	{
		UpdateItem(true);
	}

	/// <summary>
	/// Refreshes both labels from the current item. announce is false for refreshes started in
	/// code, which stay silent.
	/// </summary>
	public void UpdateItem(bool announce)
	{
		XMLNode currentItemXMLNode = (XMLNode) mCurrentClothingList[mCurrentClothingItemNumber];
		string clothingName = "Default";
		string clothingDescription = "---";
		
		// Without a @clothing_name the labels show "Default" and "---"; the description is read
		// only when a name exists.
		if ( currentItemXMLNode.GetValue("@clothing_name") != null)
		{
			clothingName = currentItemXMLNode.GetUnescapedValue("@clothing_name");		
			clothingDescription = currentItemXMLNode.GetUnescapedValue("@clothing_description");
		}
		mCurrentClothingDescriptionUIObject.client.GetComponent<TextMesh>().text = clothingDescription ;
		mCurrentClothingNameUIObject.client.GetComponent<TextMesh>().text = clothingName ;
		
		if( announce && onClothingUpdated != null)
		{
			onClothingUpdated(currentItemXMLNode);
		}
	}	

	public void SetItemByItemId(int aItemId)
	{
		for (int i = 0; i < mCurrentClothingList.Count; i++)
		{
			XMLNode currentItemXMLNode = (XMLNode) mCurrentClothingList[i];
			if ( currentItemXMLNode.GetValue("@clothing_id") != null)
			{
				// int.Parse throws on an id that is not a plain integer.
				int clothingId = int.Parse(currentItemXMLNode.GetValue("@clothing_id"));
				if (clothingId == aItemId)
				{
					mCurrentClothingItemNumber = i;
					break;
				}
			}
		}
		
		UpdateItem(false);
	}

	public void SetCost(int s)
	{
		// Concatenating with string.Empty turns the number into its decimal text, so 150 shows as
		// "150".
		mCost.client.GetComponent<TextMesh>().text = s + string.Empty;
	}

	public void SetCostMessage(string s)
	{
		mCost.client.GetComponent<TextMesh>().text = s;
	}

	public void HideBuyButton()
	{
		// Only blocks touches, and the button stays visible; HideSelectors is the method that
		// hides it.
		mBuyButton.touchEnabled = false;
	}

	public void ShowBuyButton()
	{
		mBuyButton.touchEnabled = true;
	}


	public override void HideSelectors()
	{
		mCategorySelector.enabled = false;
		mClothingSelector.enabled = false;
		mBuyButton.hidden = true;
	}
	
	public override void ShowSelectors()
	{
		mCategorySelector.enabled = true;
		mClothingSelector.enabled = true;
		mBuyButton.hidden = false;
	}

	public void OnBuyPressed(UIButton u)
	{
		if (onBuyPressed != null)
		{
			onBuyPressed();
		}
	}
	
	/// <summary>
	/// Hides only the two selectors, leaving the text labels, cost and buy button as they are.
	/// </summary>
	public override void Hide()
	{
		mCategorySelector.hidden = true;
		mClothingSelector.hidden = true;
	}
}
