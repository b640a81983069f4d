/*
 * Runs the store scene. It gets the store's XML from the static cache, or posts a request and
 * waits for the reply. It parses that XML into node lists for each section and an index of
 * clothing by category, then builds the title bar, whose tabs switch between the boost, moves,
 * bet, trade and equipment views. Each tab handler first tears down the current view with
 * OnCleanupState, then builds a new screen, a center object list (equipment shows the player's
 * fighter instead) and a state, and hands the state to the state controller. The popups are
 * created once in OnStart and passed to every state, and states leave the scene by raising
 * onTransitionLevel.
 */
using System;
using UnityEngine;
using System.Collections;

public class XArmStoreWorld : XArmGuiWorld {
    /// <summary>
    /// Raw store XML kept across scene loads: once one request succeeds, later visits parse this
    /// text at once and make no request.
    /// </summary>
    public static string STOREDATA;
    public static XArmStatVideo XARM_CURRENTSTATVIDEO;
    public static XArmSkillVideo XARM_CURRENTSKILLVIDEO;

    //Exported
    public Camera sceneCamera;
    public GameObject boostPrefab;
    public GameObject skillPrefab;
    public GameObject betPrefab;
    public GameObject fighterPrefab;
    /// <summary>
    /// The center, entry and exit points are given to every center object list; playerCenter is the
    /// parent of the fighter shown in the equipment view.
    /// </summary>
    public Transform center, entry, exit, playerCenter;
    /// <summary>
    /// Passed unchanged to the equipment state, together with the camera and the customizer.
    /// </summary>
    public Transform bootsTransform, shortsTransform, shirtTransform, glovesTransform;
    protected XArmPopupWithText            mPopup;
    protected XArmXCreditsDisplay          mCredits;
    protected TitleBar                     mTitleBar;
    /// <summary>
    /// Filled by SetupStore from the store XML; each list holds the "field" nodes under one
    /// section's schema.
    /// </summary>
    protected XMLNodeList                  mBoostsXml,
                                           mClothingXml,
                                           mSkillVideosXml,
                                           mFightersXml,
                                           mStatVideosXml;
    protected StoreState                    mState;
    protected StoreScreen                   mScreen;
    protected XArmPurchaseItemPopup         mPurchasePopup;
    protected XArmPurchaseCreditsPopup      mBuyMoreCreditsPopup;
    protected XArmCenterObjectList          mCenterObjectList;
    protected GameObject                    mPlayersFighterGameObject;
    protected XArmCustomizer                mCustomizer;
    /// <summary>
    /// Maps a category name to its clothing nodes; index 0 of each list is an empty placeholder
    /// node, added before any real item.
    /// </summary>
    protected Hashtable                     mItemsByCategory;
    /// <summary>
    /// Holds the first clothing node seen for each category, in first-seen order; it is used to
    /// label categories.
    /// </summary>
    protected XMLNodeList                   mCategoriesList;
    /// <summary>
    /// Saved in OnStart so OnCleanupState can move the camera back here after the equipment view
    /// has moved it.
    /// </summary>
    protected Vector3                       mOriginalCameraPosition;

    /// <summary>
    /// The popups are built before the store data is requested, because LoadStoreXml reports
    /// progress through mPopup.
    /// </summary>
    protected override void OnStart() {
        base.OnStart();
        Globals.FLURRY_LOGFLURRYCALL("Screen - Store");
        mPopup = ScriptableObject.CreateInstance<XArmPopupWithText>();
        mPopup.Constructor(new Hashtable(){
            {"popupToolkit", messageToolkit}
        });

        mBuyMoreCreditsPopup = ScriptableObject.CreateInstance<XArmPurchaseCreditsPopup>();
        mBuyMoreCreditsPopup.Constructor(new Hashtable(){
            {"popupToolkit", messageToolkit}
        });
        // These subscriptions last for the whole scene, so the credit display is refreshed however
        // the purchase popup ends.
        mBuyMoreCreditsPopup.onBuyCredits+=OnRefreshCredits;
        mBuyMoreCreditsPopup.onClose+=OnRefreshCredits;


        mPurchasePopup = ScriptableObject.CreateInstance<XArmPurchaseItemPopup>();
        // The purchase popup starts with no link and zero cost; the player id is parsed from its
        // string form, and int.Parse throws if it isn't numeric.
        mPurchasePopup.Constructor(new Hashtable(){
            {"link", string.Empty},
            {"cost", 0},
            {"id", int.Parse(Globals.XARM_PLAYER.playerid)},
            {"popupToolkit", messageToolkit},
        });

        mOriginalCameraPosition = sceneCamera.transform.position;
        mInformationPopup = ScriptableObject.CreateInstance<XArmPopupWithTextAndCloseButton>();
        mInformationPopup.Constructor(new Hashtable(){
            {"popupToolkit", messageToolkit}
        });
        mInformationPopup.ChangePopupMessage(XArmAppSettings.POPUPMESSAGE_BOOST);

        // A cached copy is parsed at once; otherwise the scene stays on the loading popup until
        // OnLoadStoreXml runs.
        if(STOREDATA!=null) {
            SetupStore(STOREDATA);
        } else {
            LoadStoreXml();
        }
    }

    /// <summary>
    /// Runs only after the store XML has been parsed, so mTitleBar stays null until then. The tab
    /// handlers and PauseAllButtons use it, so none of them may run earlier.
    /// </summary>
    private void OnStoreLoaded(){
        mTitleBar = ScriptableObject.CreateInstance<TitleBar>();
        mTitleBar.Constructor(new Hashtable(){
            {"toolkits", mToolkits}
        });
        mTitleBar.onBet+=OnEnterBet;
        mTitleBar.onBoost+=OnEnterBoosts;
        mTitleBar.onBuyCredits+=OnBuyCredits;
        mTitleBar.onEquip+=OnEnterEquipment;
        mTitleBar.onFight+=OnFight;
        mTitleBar.onMoves+=OnEnterMoves;
        mTitleBar.onTrade+=OnEnterTrade;
        mTitleBar.onBack+=OnBack;
        mTitleBar.onMoreGames+=OnMoreGames;
        mCredits = mTitleBar.credits;
        mCredits.credits = Globals.XARM_PLAYER.credits;

        // Boosts is the tab that opens first.
        OnEnterBoosts();
    }

    private void OnRefreshCredits(){
        mCredits.credits = Globals.XARM_PLAYER.credits;
    }

    private void OnMoreGames(){
        Globals.TAPJOY_SHOWFEATUREDAPP();
    }

    private void OnBack(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Back");
        Globals.LOADLEVEL("XArmTitleWorld");
    }

    /// <summary>
    /// Unity's implicit bool test on these objects is false both for null and for destroyed
    /// objects, so this can run on the first tab change, before any view exists. The state's
    /// handler is removed before the state is destroyed so it can't call OnSwitchLevels later.
    /// </summary>
    private void OnCleanupState(){
        if(mCenterObjectList){
            mCenterObjectList.SelectNone();
            mCenterObjectList.DestroyObject();
        }
        
        if(mScreen){
            mScreen.DestroyObject();
        }
        
        if(mState){
            mState.onTransitionLevel-=OnSwitchLevels;
            mState.DestroyObject();
        }
        
        if(mPlayersFighterGameObject){
            Destroy(mPlayersFighterGameObject);
        }

        // Moves the camera back to the position saved in OnStart; after a tab other than
        // equipment, start and end are usually the same.
        Move3dObjectToVectorAction moveCamera = ScriptableObject.CreateInstance<Move3dObjectToVectorAction>();
        moveCamera.Constructor(new Hashtable(){ 
            {"transform", sceneCamera.transform}, 
            {"start", sceneCamera.transform.position}, 
            {"end", mOriginalCameraPosition}, 
            {"speed", 0.05f}
        });
        mActionsController.AddAction(moveCamera, true);

        // Unpauses every tab; each OnEnter* handler then pauses only its own tab.
        mTitleBar.PauseAllTabs(false);
    }

    /// <summary>
    /// Raised by the active state. The view is torn down before the scene changes.
    /// </summary>
    private void OnSwitchLevels(string aNewLevel){
        OnCleanupState();
        mState.onTransitionLevel-=OnSwitchLevels;
        TransitionToWorld(aNewLevel);
    }

    private void OnEnterBoosts(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Boosts");
        OnCleanupState();
        mTitleBar.PauseBoost(true);
        
        // Here, unlike in the other tabs, the first item is selected before the state is created
        // and activated.
        mScreen = ScriptableObject.CreateInstance<StoreScreen_Boost>();
        mScreen.Constructor(new Hashtable(){
            {"toolkits", mToolkits},
        });

        mCenterObjectList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
        mCenterObjectList.Constructor(new Hashtable(){
            {"prefab", boostPrefab},
            {"list", mBoostsXml},
            {"center", center},
            {"entry", entry},
            {"exit", exit},
        });
        // Starts with the first boost selected.
        mCenterObjectList.SelectItem(0);

        mState = ScriptableObject.CreateInstance<StoreState_Boost>();
        mState.Constructor(new Hashtable(){
            {"credits", mCredits},
            {"bar", mTitleBar},
            {"purchasePopup", mPurchasePopup},
            {"infoPopup", mInformationPopup},
            {"buyCreditsPopup", mBuyMoreCreditsPopup},
            {"screen", mScreen},
            {"centerObjectList", mCenterObjectList},
        });
        mState.onTransitionLevel+=OnSwitchLevels;
        mStateController.ChangeState(mState);
    }

    private void OnEnterMoves(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Moves");
        OnCleanupState();
        mTitleBar.PauseMoves(true);

        mScreen = ScriptableObject.CreateInstance<StoreScreen_Skills>();
        mScreen.Constructor(new Hashtable(){
            {"toolkits", mToolkits},
        });

        mCenterObjectList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
        mCenterObjectList.Constructor(new Hashtable(){
            {"prefab", skillPrefab},
            {"list", mSkillVideosXml},
            {"center", center},
            {"entry", entry},
            {"exit", exit},
        });

        mState = ScriptableObject.CreateInstance<StoreState_Skills>();
        mState.Constructor(new Hashtable(){
            {"credits", mCredits},
            {"bar", mTitleBar},
            {"purchasePopup", mPurchasePopup},
            {"infoPopup", mInformationPopup},
            {"screen", mScreen},
            {"buyCreditsPopup", mBuyMoreCreditsPopup},
            {"actionsController", mActionsController},
            {"popup", mPopup},
            {"centerObjectList", mCenterObjectList},
        });
        mState.onTransitionLevel+=OnSwitchLevels;
        mStateController.ChangeState(mState);
        // Selection happens after the state has been activated.
        mCenterObjectList.SelectItem(0);
    }

    private void OnEnterBet(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Bet");
        OnCleanupState();
        mTitleBar.PauseBet(true);

        mScreen = ScriptableObject.CreateInstance<StoreScreen_Bet>();
        mScreen.Constructor(new Hashtable(){
            {"toolkits", mToolkits},
        });

        mCenterObjectList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
        mCenterObjectList.Constructor(new Hashtable(){
            {"prefab", betPrefab},
            {"list", mStatVideosXml},
            {"center", center},
            {"entry", entry},
            {"exit", exit},
        });

        mState = ScriptableObject.CreateInstance<StoreState_Bet>();
        mState.Constructor(new Hashtable(){
            {"credits", mCredits},
            {"bar", mTitleBar},
            {"purchasePopup", mPurchasePopup},
            {"infoPopup", mInformationPopup},
            {"screen", mScreen},
            {"buyCreditsPopup", mBuyMoreCreditsPopup},
            {"actionsController", mActionsController},
            {"popup", mPopup},
            {"centerObjectList", mCenterObjectList},
        });
        mState.onTransitionLevel+=OnSwitchLevels;
        mStateController.ChangeState(mState);
        mCenterObjectList.SelectItem(0);
    }

    private void OnEnterTrade(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Trade");
        OnCleanupState();
        mTitleBar.PauseTrade(true);

        mScreen = ScriptableObject.CreateInstance<StoreScreen_Trade>();
        mScreen.Constructor(new Hashtable(){
            {"toolkits", mToolkits},
        });

        mCenterObjectList = ScriptableObject.CreateInstance<XArmCenterObjectList>();
        mCenterObjectList.Constructor(new Hashtable(){
            {"prefab", fighterPrefab},
            {"list", mFightersXml},
            {"center", center},
            {"entry", entry},
            {"exit", exit},
        });

        mState = ScriptableObject.CreateInstance<StoreState_Trade>();
        mState.Constructor(new Hashtable(){
            {"credits", mCredits},
            {"bar", mTitleBar},
            {"purchasePopup", mPurchasePopup},
            {"infoPopup", mInformationPopup},
            {"screen", mScreen},
            {"buyCreditsPopup", mBuyMoreCreditsPopup},
            {"actionsController", mActionsController},
            {"popup", mPopup},
            {"centerObjectList", mCenterObjectList},
        });
        mState.onTransitionLevel+=OnSwitchLevels;
        mStateController.ChangeState(mState);
        mCenterObjectList.SelectItem(0);

    }

    private void OnEnterEquipment(){
        Globals.FLURRY_LOGFLURRYCALL("Store - Equipment");
        OnCleanupState();
        mTitleBar.PauseEquip(true);
        // Builds the player's fighter from its base model under playerCenter, 1.15 units forward
        // in local space, facing the same way as playerCenter. OnCleanupState destroys it on the
        // next tab change.
        mPlayersFighterGameObject = (GameObject)Instantiate(XArmPlayersFighter.GETBASEFIGHTER(Globals.XARM_PLAYERSFIGHTER.basemodel));
        mPlayersFighterGameObject.transform.parent = playerCenter;
        mPlayersFighterGameObject.transform.localPosition = new Vector3(0, 0, 1.15f);
        mPlayersFighterGameObject.transform.rotation = playerCenter.rotation;
        mPlayersFighterGameObject.animation.Play("standingIdle5");

        mCustomizer = mPlayersFighterGameObject.GetComponent<XArmCustomizer>();
        // Puts on the player's saved shorts, shirt and boots; each value is stored as a string,
        // and int.Parse throws if it isn't numeric.
        mCustomizer.SetShorts(int.Parse(Globals.XARM_PLAYERSFIGHTER.shorts));
        mCustomizer.SetShirt(int.Parse(Globals.XARM_PLAYERSFIGHTER.shirt));
        mCustomizer.SetBoots(int.Parse(Globals.XARM_PLAYERSFIGHTER.boots));

        // The equipment screen gets the category index and the category list built by SetupStore,
        // not one flat list.
        mScreen = ScriptableObject.CreateInstance<StoreScreen_Equip>();
        ((StoreScreen_Equip)mScreen).Constructor(new Hashtable(){
            {"toolkits", mToolkits},
            {"itemsByCategoryName", mItemsByCategory},
            {"categoryList", mCategoriesList},
        });

        mState = ScriptableObject.CreateInstance<StoreState_Equip>();
        mState.Constructor(new Hashtable(){
            {"credits", mCredits},
            {"bar", mTitleBar},
            {"purchasePopup", mPurchasePopup},
            {"infoPopup", mInformationPopup},
            {"centerTransform", center},
            {"bootsTransform", bootsTransform},
            {"shortsTransform", shortsTransform},
            {"shirtTransform", shirtTransform},
            {"glovesTransform", glovesTransform},
            {"camera", sceneCamera},
            {"customizer", mCustomizer},
            {"buyCreditsPopup", mBuyMoreCreditsPopup},
            {"itemsByCategory", mItemsByCategory},
            {"screen", mScreen},
            {"popup", mPopup},
            {"actionsController", mActionsController},
        });
        mState.onTransitionLevel+=OnSwitchLevels;
        mStateController.ChangeState(mState);
    }

    /// <summary>
    /// Shows a loading popup and posts the request as a form; the WaitForWWWAction calls
    /// OnLoadStoreXml when the request finishes, successfully or not.
    /// </summary>
    private void LoadStoreXml(){
        mPopup.ChangePopupMessage("Loading Store");
        mPopup.ShowPopupMessage();

        WWWForm mForm = new WWWForm();
        mForm.AddField("version", "1.3");

        WWW mSchemaLoader = new WWW("http://game-server.example/admin/project/xarmrequests/xarmapi_request_LoadStore.php", mForm);

        WaitForWWWAction taskWaitForStore = ScriptableObject.CreateInstance<WaitForWWWAction>();
        taskWaitForStore.Constructor(new Hashtable(){
            {"WWW", mSchemaLoader}
        });
        taskWaitForStore.onExit+=OnLoadStoreXml;
        mActionsController.AddAction(taskWaitForStore, true);
    }

    /// <summary>
    /// On error the popup changes to an error message and STOREDATA stays null, so the title bar is
    /// never built and the next visit to the scene requests the data again.
    /// </summary>
    private void OnLoadStoreXml(IUpdateable aUpdateable){
        WaitForWWWAction action = (WaitForWWWAction)aUpdateable;
        Debug.Log(action.www.text);
        if(action.www.error == null) {
            mPopup.HidePopupMessage();
            STOREDATA = action.www.text;
            SetupStore(STOREDATA);

        } else {
            mPopup.ChangePopupMessage("Store Error");
        }
    }

    /// <summary>
    /// Parses the XML, takes the field list of each store section, and groups the clothing by its
    /// category_name attribute in two passes.
    /// </summary>
    private void SetupStore(string data) {
        mPopup.ChangePopupMessage("Store Loaded");
        XMLParser parser = new XMLParser();
        XMLNode storeNode = parser.Parse(data);

        mBoostsXml = storeNode.GetNodeList("boosts>0>schema>0>field");
        mClothingXml = storeNode.GetNodeList("clothes>0>schema>0>field");
        mSkillVideosXml = storeNode.GetNodeList("skillvideos>0>schema>0>field");
        mFightersXml = storeNode.GetNodeList("fighters>0>schema>0>field");
        mStatVideosXml = storeNode.GetNodeList("statvideo>0>schema>0>field");

        ArrayList categoryList = new ArrayList();

        mCategoriesList = new XMLNodeList();
        mItemsByCategory= new Hashtable();

        XMLNode node;
        string value;

        // First pass: the first node of each new category starts that category's entry. Example:
        // clothing A(shirts), B(boots), C(shirts) gives categoryList [shirts, boots] and
        // mCategoriesList [A, B]. The Contains check means Hashtable.Add never receives a
        // duplicate key.
        for(int i = 0; i < mClothingXml.Count; i++){
            node = (XMLNode)mClothingXml[i];
            value = node.GetValue("@category_name");
            if(!categoryList.Contains(value)) {
                categoryList.Add(value);
                mCategoriesList.Add(node);
                XMLNodeList categoryItems = new XMLNodeList();
                categoryItems.Add(new XMLNode());
                mItemsByCategory.Add(value, categoryItems);
            }
        }

        // Second pass: for each category, every clothing node with that name is appended in
        // document order. In the example this gives shirts → [empty, A, C] and boots → [empty, B].
        // The work grows with categories × items.
        for(int i = 0; i < categoryList.Count; i++) {
            value = (string)categoryList[i];
            XMLNodeList items = (XMLNodeList)mItemsByCategory[(string)categoryList[i]];
            for(int j = 0; j < mClothingXml.Count; j++) {
                node = (XMLNode)mClothingXml[j];
                if(value == node.GetValue("@category_name")){
                    items.Add(node);
                    Debug.Log("Adding -> " + node.GetValue("@clothing_name") + " to " + value);
                }
            }
        }
        // The title bar and the first tab are built only after both passes.
        OnStoreLoaded();
    }


    /// <summary>
    /// The title bar's own credits purchase subscribes its handlers each time it opens, and each
    /// handler removes both, so they never pile up. The scene-wide OnRefreshCredits subscriptions
    /// still run as well.
    /// </summary>
    private void OnBuyCredits(){
        Debug.Log("OnPurchaseMoreCredits");
        mBuyMoreCreditsPopup.ChangePopupMessage("Purchase X Credits?\n1000 Credits = $.99");
        mBuyMoreCreditsPopup.ShowPopupMessage();
        mBuyMoreCreditsPopup.onClose+=OnStoreStateCloseCredits;
        mBuyMoreCreditsPopup.onBuyCredits+=OnStoreStateBuyCreditsComplete;
        PauseAllButtons(true);
    }
    protected void OnStoreStateBuyCreditsComplete() {
        mBuyMoreCreditsPopup.onClose-=OnStoreStateCloseCredits;
        mBuyMoreCreditsPopup.onBuyCredits-=OnStoreStateBuyCreditsComplete;
        mBuyMoreCreditsPopup.HidePopupMessage();

        mCredits.credits = Globals.XARM_PLAYER.credits;
        PauseAllButtons(false);
    }
    protected void OnStoreStateCloseCredits() {
        PauseAllButtons(false);
        mBuyMoreCreditsPopup.onClose-=OnStoreStateCloseCredits;
        mBuyMoreCreditsPopup.onBuyCredits-=OnStoreStateBuyCreditsComplete;
    }

    /// <summary>
    /// Hides or shows the selectors on both the title bar and the current screen, so mScreen must
    /// already exist.
    /// </summary>
    protected void PauseAllButtons(bool aBool) {
        if(aBool == true) {
            mTitleBar.HideSelectors();
            mScreen.HideSelectors();
        } else {
            mTitleBar.ShowSelectors();
            mScreen.ShowSelectors();
        }
    }
    
    /// <summary>
    /// The current view is torn down before the scene is cleared.
    /// </summary>
    protected override void ClearStage() {
        OnCleanupState();
        mTitleBar.HideSelectors();
    }

    /// <summary>
    /// Leaves straight away; no cleanup happens here, only in ClearStage.
    /// </summary>
    private void OnFight () {
        Globals.FLURRY_LOGFLURRYCALL("Store - Fight");
        TransitionToWorld("XArmChooseOpponentWorld");
    }

    #region XArmWorld abstract members
    protected override void OnAndroidBackButton() {
    }
    #endregion
}
