/*
 * Drives the customize screen, which runs either between missions or inside the loadout flow.
 * Awake works out which of the two hosts is present, and Init fills the weapon, item and equipment
 * slot buttons from the user state. Init also routes every click to OnClickButton.
 * OpenSelectItemPage opens the selection page and SelectEmpty closes it; SelectEmpty also drops
 * the selection and rebuilds the stat panel. Stat panels take a six-slot array: slots before 5 are
 * copied from the avatar and slot 5 holds a gun ID. Refresh, ConfirmEquips and Show rebuild the
 * buttons from saved state, and the static mInstance lets other scripts reach the live screen.
 */
using UnityEngine;

public class CustomizeUIScript : MonoBehaviour, UIMsgListener {
    
    /// <summary>
    /// Handles only the abandon-mission confirmation; any other button on that dialog just closes
    /// it. On confirm while online, it saves the customize state, sends the loadout and store data
    /// to the server, shows the lobby and opens the option menu. On confirm while offline, it loads
    /// the MainMenu scene instead. Both confirm paths set LoginPageScript.mTurnToRegister before
    /// closing the message.
    /// </summary>
    public void OnMsgButtonClick (UIMsg whichMsg, UIMsg.UIMsgButton buttonId) {
        
        if( whichMsg.EventId == UIMsg.UIMsgEvents.CONFIRM_ABANDON_MISSION ) {
            if (buttonId == UIMsg.UIMsgButton.CONFIRM ) {
                if ( GameApp.GetInstance().IsConnectedToServer() ) {
					LoadoutUIScript.Instance.LoadoutPage.LeaveCustomize();
                    LoadoutUIScript.Instance.SaveCurrentCustomize();
                    
                    LoadoutUIScript.Instance.HideLoadoutUI();        
                    LobbyScript.mInstance.ShowLobbyUI();
                    
                    // upload all my pvp data to server
                    UploadLoadoutRequest request = new UploadLoadoutRequest();
                    GameApp.GetInstance().GetNetworkManager().SendRequest( request );
                    
                    UploadStoreDataRequest uploadStoreData = new UploadStoreDataRequest(GameApp.GetInstance().GetUserState());
                    GameApp.GetInstance().GetNetworkManager().SendRequest(uploadStoreData);
                    
                    // door to option ui
                    GameObject uiResource = Resources.Load("UI/Menu/OptionUI/Prefab/OptionUI") as GameObject;
                    // The option menu is created on top of the lobby and flagged as being in the
                    // main menu.
                    GameObject ui = (GameObject)Instantiate(uiResource);
                    
                    ui.GetComponent<OptionUIScript>().SetIsInMainMenu(true);
                    
                    LoginPageScript.mTurnToRegister = true;
                    
                    UIMsgBox.instance.CloseMessage();
                }
                else {
                    LoginPageScript.mTurnToRegister = true;
                    // The offline path sends no requests and replaces the whole scene with
                    // MainMenu.
                    Application.LoadLevel( "MainMenu" );
                    UIMsgBox.instance.CloseMessage();
                }
            }
            else {
                UIMsgBox.instance.CloseMessage();
            }
        }
    }
    
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; SelectItemButton and other scripts reach the live
    /// screen through it.
    /// </summary>
    public static CustomizeUIScript mInstance;
    public TweenPosition TweenPanel;
    
    public GameObject EmptyBackground;
    public GameObject EmptyColider_Left;
    public GameObject EmptyColider_Right;
    public GameObject SelectCloseButton;
    public GameObject LeftButtons;
    public GameObject RightButtons;
    
    
    public SelectItemPageScript SelectItemPage;
    public Transform SelectionPositionLeft;
    public Transform SelectionPositionRight;
    
    /// <summary>
    /// Init and Refresh fill at most three weapon buttons, three item buttons and
    /// Global.AVATAR_PART_NUM equipment buttons, and skip any index past an array's length.
    /// </summary>
    public CustomizeItemButton[] Weapons;
    public CustomizeItemButton[] Items;
    public CustomizeItemButton[] Equips;
    
    // facebook button
    public GameObject FBButton;
    // twitter button
    public GameObject TTButton;
	
    public GameObject PlayerInfoButton;
	
	
	public SuitStateScript SuitState;
    
    // sw void
    public GameObject SwVoidButton;
    public Transform SwVoidInit;
    public UISprite SwVoidIcon;

    /// <summary>
    /// Cached by ShowSwVoidMenu the first time the menu is created or found.
    /// </summary>
    protected SwVoidMenuScript swVoidMenu;
	
	public PvpExpIapUI pvpExpIap;
	
	public CustomizePlayerStatus SecondaryStatusObj;
	
    /// <summary>
    /// The currently selected slot button, or null when nothing is selected; OnClickButton compares
    /// against it to toggle a selection, and SelectEmpty clears it.
    /// </summary>
    private CustomizeItemButton mSelectedButton;
    private UserState mUserState;
    private bool mIsInitialized;
    
    /// <summary>
    /// At most one of these is true. Awake checks the intermission host first, so intermission wins
    /// when both hosts exist.
    /// </summary>
    private bool mIsInterMission;
    private bool mIsInLoadout;
    
    /// <summary>
    /// Gun ID shown in slot 5 of the stat arrays. A value of 0 means none is set, and the first
    /// battle weapon's gun ID is used instead.
    /// </summary>
    private int mTargetWeaponID;
    // Use this for initialization
    void Awake () {
        mInstance = this;
        SelectItemPage.gameObject.SetActive( false );
        mUserState = GameApp.GetInstance().GetUserState();
        mUserState.EquippedWeaponUnlockPatch();
        mIsInterMission = false;
        mIsInLoadout = false;
        
        if( InterMissionScript.GetInstance() != null ) {
            mIsInterMission = true;
            // Between missions the host's own StatusObj shows the stats, so the secondary panel is
            // hidden.
            SecondaryStatusObj.gameObject.SetActive(false);

        }
        else if( LoadoutUIScript.Instance != null ) {
            mIsInLoadout = true;
            SecondaryStatusObj.gameObject.SetActive(true);

        }
        
		Init();

        // Cleared after Init. Update sets it on the first frame and, between missions, hides the
        // panel at that point, so GetInitialized stays false until one frame has run.
        mIsInitialized = false;
		
		// Init wires the slot buttons; these three buttons are wired here, and all of them route
		// to OnClickButton.
		UIEventListener.Get(FBButton).onClick += OnClickButton;
        UIEventListener.Get(TTButton).onClick += OnClickButton;
        UIEventListener.Get(PlayerInfoButton).onClick += OnClickButton;
        
        // The player info button is offered only when not connected to the server, and the Twitter
        // button is always hidden below.
        if(GameApp.GetInstance().IsConnectedToServer()){
            PlayerInfoButton.SetActive(false);
        }
        
        if(!AndroidConstant.isFacebook()){
            FBButton.SetActive(false);	
        }
        
        TTButton.SetActive(false);
	}
    
    void OnDestroy (){
        mInstance = null;
    }
    
    void OnEnable(){
        // Runs on every enable, not only the first. In loadout mode it writes the equipped IDs of
        // avatar parts 0 to 3 into the current customize's color entries, narrowed to byte, so an
        // ID of 300 would be stored as 44.
        if(mIsInLoadout){
            int i = 0;
                short[] avatars = new short[6];
                
                short[] avatar = GameApp.GetInstance().GetUserState().GetAvatar();
                // The copy requires the avatar to have at most six entries, and myWeapon[0] below
                // requires at least one battle weapon.
                for (i = 0; i < avatar.Length; i++) {
                    avatars[i] = avatar[i];
                }
                 
                Weapon[] myWeapon = GameApp.GetInstance().GetUserState().GetBattleWeapons().ToArray();
                
                avatars[5]  = (short )myWeapon[0].GetGunID();
            
                UserState tempUserState = GameApp.GetInstance().GetUserState();
                tempUserState.GetCurrentCustomize().mAvatarColorArray[0].mCurrentEquipID = (byte)avatars[0];
                tempUserState.GetCurrentCustomize().mAvatarColorArray[1].mCurrentEquipID = (byte)avatars[1];
                tempUserState.GetCurrentCustomize().mAvatarColorArray[2].mCurrentEquipID = (byte)avatars[2];
                tempUserState.GetCurrentCustomize().mAvatarColorArray[3].mCurrentEquipID = (byte)avatars[3];
        }
    }

    /// <summary>
    /// Called once from Awake. Unlike Refresh, it also adds OnClickButton to every slot and
    /// collider; each += adds another handler, so running Init a second time would make every click
    /// fire twice.
    /// </summary>
    protected void Init(){
        short[] weaponIDs = mUserState.GetBattleWeaponIDs();
        for (int i = 0; i < 3; i++) {
            if (i < Weapons.Length) {
                // A slot past the end of the user's list is initialised with ID 0; for example,
                // two battle weapons leave Weapons[2] at 0.
                int id = 0;

                if (i < weaponIDs.Length) {
                    id = weaponIDs[i];
                }
                
                Weapons[i].Init(id);
                
                UIEventListener.Get(Weapons[i].gameObject).onClick += OnClickButton;
            }
        }
        
        short[] itemIDs = mUserState.GetBattleItemIDs();
        for (int i = 0; i < 3; i++) {
            if (i < Items.Length) {
                int id = 0;

                if (i < itemIDs.Length) {
                    id = itemIDs[i];
                }
                
                Items[i].Init(id);
                
                UIEventListener.Get(Items[i].gameObject).onClick += OnClickButton;
            }
        }
        
        short[] avatar = mUserState.GetAvatar();
        for (int i = 0; i < Global.AVATAR_PART_NUM; i++) {
            if (i < Equips.Length) {
                // The avatar is indexed by part number, so it must hold at least
                // Global.AVATAR_PART_NUM entries.
                Equips[i].Init(avatar[i]);

                UIEventListener.Get(Equips[i].gameObject).onClick += OnClickButton;
            }
        }
        
       	
       	//suit 
		SuitState.RefreshFromEquiped();

        // Slots up to the avatar's length take its part IDs and slot 5 takes the weapon. The same
        // array is passed as both arguments of SetStatus, and this block is repeated in
        // ResetAvatar, SelectEmpty and Refresh.
        short[] avatars = new short[6];

        for (int i = 0; i < avatar.Length; i++) {
            avatars[i] = avatar[i];
        }
        
            if (mTargetWeaponID != 0) {
                avatars[5] = (short)mTargetWeaponID;
            }
            else {
                // The fallback to the first battle weapon requires that list to be non-empty.
                avatars[5] = (short) mUserState.GetBattleWeapons()[0].GunID;
            }
        
        // When neither host is present, no stat panel is updated.
        if (mIsInterMission) {
            InterMissionScript.GetInstance().StatusObj.SetStatus( avatars, avatars );
        }
        else if (mIsInLoadout){
            SecondaryStatusObj.SetStatus(avatars, avatars);
        }
        
        RefreshSwVoidIcon();
        
        UIEventListener.Get(EmptyColider_Left).onClick += OnClickButton;
        UIEventListener.Get(EmptyColider_Right).onClick += OnClickButton;
        UIEventListener.Get(SelectCloseButton).onClick += OnClickButton;
        
        UIEventListener.Get(SwVoidButton).onClick += OnClickButton;
    }
    
    /// <summary>
    /// Between missions it hands the reset to the host's ReturnCurrentEquip. In loadout mode it
    /// refreshes the loadout page and rebuilds the secondary panel from the saved avatar and the
    /// target weapon. With neither host present it does nothing.
    /// </summary>
    public void ResetAvatar() {
        if( mIsInterMission ) {
            if( InterMissionScript.GetInstance() != null ) {
                InterMissionScript.GetInstance().ReturnCurrentEquip();
            }
        }
        else if (mIsInLoadout){
            if (LoadoutUIScript.Instance != null ) {
                LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
            }
            
            short[] avatar = GameApp.GetInstance().GetUserState().GetAvatar();

            short[] avatars = new short[6];

            for (int i = 0; i < avatar.Length; i++) {
                avatars[i] = avatar[i];
            }
            
            if (GetTargetWeaponID() != 0) {
                avatars[5] = (short)GetTargetWeaponID();
            }
            else {
                avatars[5] = (short) GameApp.GetInstance().GetUserState().GetBattleWeapons()[0].GunID;
            }

            SecondaryStatusObj.SetStatus(avatars, avatars);
        }
    }

    /// <summary>
    /// The single click handler for every wired object, matched by reference. Anything not matched
    /// explicitly is treated as a slot button.
    /// </summary>
    private void OnClickButton(GameObject go) {
        if (go == EmptyColider_Left || go == EmptyColider_Right || go == SelectCloseButton) {
            // Background and close clicks count only while the selection page is open.
            if (SelectItemPage.gameObject.activeSelf) {
                AudioManager.GetInstance().PlaySound (AudioName.MENU_BOTTON_CANCEL);
                SelectEmpty();
            }   
        }
        else if (go == SwVoidButton) {
            // The WAITING_SW_VOID message is shown first; ShowSwVoidMenu closes it through
            // StopWaiting once the menu is up.
            WaitForSwVoid();
            SwVoidMenuScript.TryShow();
        }
        else if (go == FBButton) {
            // take a snap of current screen before going out for facebook login
            if ( GameApp.GetInstance().IsConnectedToInternet() ) {
                // The screenshot file is written before posting. Without a valid session, the
                // pause manager is flagged with the CUSTOMIZE posting type before the login
                // starts; otherwise posting starts at once.
                Application.CaptureScreenshot("tempscreens.png");
                
                if( !FacebookTools.isSessionValid () ) {
                    ApplicationPauseManager.mInstance.IsPostingToFacebook = true;
                    ApplicationPauseManager.mInstance.currentType = ApplicationPauseManager.EPostingType.CUSTOMIZE;
                    FacebookTools.CallFBLogin();
                }
                else {
                    ApplicationPauseManager.mInstance.StartCoroutine (ApplicationPauseManager.mInstance.postToFacebook (ApplicationPauseManager.EPostingType.CUSTOMIZE));
                }
            }
        }
        else if (go == TTButton) {
            if ( GameApp.GetInstance().IsConnectedToInternet() ) {
                Application.CaptureScreenshot("tempscreens.png");
                ApplicationPauseManager.mInstance.StartCoroutine (ApplicationPauseManager.mInstance.postToTwitter (ApplicationPauseManager.EPostingType.CUSTOMIZE));
            }
        }
        else if (go == PlayerInfoButton){
            
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            GameObject uiResource = Resources.Load("UI/Menu/PlayerInfo/Prefab/PlayerInfoUI") as GameObject;
            GameObject ui = ( GameObject ) Instantiate( uiResource );
            
            PlayerInfoUI script = ui.GetComponent<PlayerInfoUI>();
            script.InitByUserState(GameApp.GetInstance().GetUserState(),true);
            // This screen is deactivated while the player info UI is shown.
            gameObject.SetActive(false);
        }
        else {
            CustomizeItemButton s = go.GetComponent<CustomizeItemButton>();

            if (s != null) {
                // Clicking the already selected slot again deselects it through SelectEmpty.
                if (mSelectedButton == s) {
                    //Cancel

                    AudioManager.GetInstance().PlaySound (AudioName.MENU_BOTTON_CANCEL);
                    SelectEmpty();
                }
                else {
                    if (mSelectedButton != null) {
                        //Cancel.
                        mSelectedButton.Canceled();
                    }

                    // Between missions, the avatar bag is shown while the Bag slot is selected and
                    // hidden when the selection moves from Bag to another slot.
                    if( s.ItemType != CustomizeItemType.Bag ) {
                        if( mSelectedButton != null && mSelectedButton.ItemType == CustomizeItemType.Bag && mIsInterMission ) {
                            InterMissionScript.GetInstance().ShowAvatarBag(false);
                        }
                    }
                    else {
                        if ( mIsInterMission ) {
                            InterMissionScript.GetInstance().ShowAvatarBag(true);
                        }
                    }
                    
                    mSelectedButton = s;
                    s.Clicked();
                }
            }
            else {
                Debug.Log("No script!?");
            }
        }
    }
    

    /// <summary>
    /// Returns the screen to its idle state: hides the page, cancels the selection, shows both
    /// button groups and clears the suit highlight with -1, then rebuilds the stat panel. In
    /// loadout mode, ResetAvatar then rebuilds the secondary panel a second time from the same
    /// data.
    /// </summary>
    public void SelectEmpty(){
        SelectItemPage.gameObject.SetActive( false );
        if (mSelectedButton != null) {
            mSelectedButton.Canceled();
        }

        mSelectedButton = null;
        
        LeftButtons.SetActive( true );
        RightButtons.SetActive( true );
        SuitState.SetHighlight( -1 );
        
        short[] avatar = mUserState.GetAvatar();

        short[] avatars = new short[6];

        for (int i = 0; i < avatar.Length; i++) {
            avatars[i] = avatar[i];
        }
        
        if (mTargetWeaponID != 0) {
            avatars[5] = (short)mTargetWeaponID;
        }
        else {
            avatars[5] = (short) mUserState.GetBattleWeapons()[0].GunID;
        }
        
        if (mIsInterMission) {
            InterMissionScript.GetInstance().StatusObj.SetStatus(avatars, avatars);
        }
        else if (mIsInLoadout){
            SecondaryStatusObj.SetStatus(avatars, avatars);
        }
    	SuitState.RefreshFromEquiped();
        ResetAvatar();
    }

       

    public CustomizeItemButton GetSelectedButton(){
        return mSelectedButton;
    }
    
    /// <summary>
    /// Hides only the button group on the chosen side and moves the page to that side's anchor.
    /// </summary>
    public void OpenSelectItemPage(bool isLeftSide, CustomizeItemType itemType){
        if (isLeftSide) {
            LeftButtons.SetActive( false );
            SelectItemPage.transform.position = SelectionPositionLeft.position;
            SelectItemPage.transform.rotation = SelectionPositionLeft.rotation;
        } else {
            RightButtons.SetActive( false );
            SelectItemPage.transform.position = SelectionPositionRight.position;
            SelectItemPage.transform.rotation = SelectionPositionRight.rotation;
        }
        // Deactivating before activating makes the page's OnDisable and OnEnable run even when it
        // was already open; OpenPage then fills it for the new type.
        SelectItemPage.gameObject.SetActive( false );   
        SelectItemPage.gameObject.SetActive( true );
        SelectItemPage.OpenPage(itemType);
    }

    /// <summary>
    /// Clears any selection first, then reinitialises every slot button from the user state. It
    /// adds no click handlers, so it can be called any number of times.
    /// </summary>
    public void Refresh() {
        SelectEmpty();
        short[] weaponIDs = mUserState.GetBattleWeaponIDs();
        for (int i = 0; i < 3; i++) {
            if (i < Weapons.Length) {
                int id = 0;

                if (i < weaponIDs.Length) {
                    id = weaponIDs[i];
                }
                
                Weapons[i].Init(id);
            }
        }
        
        short[] itemIDs = mUserState.GetBattleItemIDs();
        for (int i = 0; i < 3; i++) {
            if (i < Items.Length) {
                int id = 0;

                if (i < itemIDs.Length) {
                    id = itemIDs[i];
                }
                
                Items[i].Init(id);
            }
        }
        
        short[] avatar = mUserState.GetAvatar();
        for (int i = 0; i < Global.AVATAR_PART_NUM; i++) {
            if (i < Equips.Length) {
                Equips[i].Init(avatar[i]);
            }
        }
        
      	
      	//suit
		SuitState.RefreshFromEquiped();
        
        short[] avatars = new short[6];

        for (int i = 0; i < avatar.Length; i++) {
            avatars[i] = avatar[i];
        }
        
        if (mTargetWeaponID != 0) {
            avatars[5] = (short)mTargetWeaponID;
        }
        else {
            avatars[5] = (short) mUserState.GetBattleWeapons()[0].GunID;
        }
        
        if (mIsInterMission) {
            InterMissionScript.GetInstance().StatusObj.SetStatus(avatars, avatars);
        }
        else if (mIsInLoadout){
            SecondaryStatusObj.SetStatus(avatars, avatars);
        }
        RefreshSwVoidIcon();
    }

    /// <summary>
    /// Stores the new avatar, saves the game, then redraws the screen from the saved data.
    /// </summary>
    public void ConfirmEquips( short[] avatars ) {
        mUserState.SetAvatar( avatars );
        GameApp.GetInstance().Save();
        Refresh();
    }
    
    /// <summary>
    /// Plays the panel tween forward and rebuilds from saved state; Hide clears the selection
    /// before reversing the tween.
    /// </summary>
    public void Show(){
        TweenPanel.PlayForward();
        Refresh();
		SuitState.RefreshFromEquiped();
    }
    
    public void Hide(){
        SelectEmpty();
        TweenPanel.PlayReverse();
    }

    // Update is called once per frame
    void Update () {
        if ( ! mIsInitialized ) {
            mIsInitialized = true;
            if( mIsInterMission ) {
                Hide();
            }
        }
    }
    
    public bool GetInitialized(){
        return mIsInitialized;
    }
    
    // sw void
    public void ShowSwVoidMenu() {
        // Covers three cases. If no menu exists, the prefab is created at SwVoidInit. If a menu
        // exists that this screen has not cached, it is cached and its icons reset. If it is
        // already cached, its icons are only reset.
        if (swVoidMenu == null && SwVoidMenuScript.mInstance == null) {
            //first time
            GameObject uiResource = Resources.Load("UI/Menu/SwVoid/Prefab/SwVoidUI") as GameObject;
            GameObject ui = (GameObject)Instantiate( uiResource, SwVoidInit.position, SwVoidInit.rotation );

            swVoidMenu = ui.GetComponent<SwVoidMenuScript>();
        }
        else if(swVoidMenu == null){
            swVoidMenu = SwVoidMenuScript.mInstance;
            SwVoidMenuScript.mInstance.ResetSwVoidSaveDateInEachIcon();
        }
        else {
            SwVoidMenuScript.mInstance.ResetSwVoidSaveDateInEachIcon();
        }
        
        // The menu is reactivated if it is hidden, then the waiting message is closed.
        if(!SwVoidMenuScript.mInstance.gameObject.activeSelf)
            SwVoidMenuScript.mInstance.gameObject.SetActive(true);
        
        StopWaiting();
    }

    /// <summary>
    /// Requires a selected slot. Only item types 0 to 3 are treated as armor parts, and the suit
    /// panel is updated for that part with the armor's set element and suit ID; an ID with no
    /// matching armor leaves the panel unchanged.
    /// </summary>
    public void RefreshTempSuitState(int id){
        int partType = (int)mSelectedButton.ItemType;
        if(0 <= partType && partType <= 3 ){
            Armor temp =  mUserState.GetArmor( partType , id);
            if(temp != null)
                mInstance.SuitState.Refresh(partType,temp.SetElement,temp.SuitId );
        }
    }

    public bool IsInterMission() {
        return mIsInterMission;
    }

    public bool IsInLoadout() {
        return mIsInLoadout;
    }


    
    public void RefreshSwVoidIcon() {
        // The icon is shown only when an ID is in use and is found in the user's list; an ID of 0
        // or an unknown ID hides it.
        if (mUserState.SwVoidIdInUsing != 0) {
            if (mUserState.swVoidList.ContainsKey(mUserState.SwVoidIdInUsing)) {
                SwVoidSavedata sSwVoidSavedata = mUserState.swVoidList[mUserState.SwVoidIdInUsing];
                
                SwVoidIcon.spriteName = SwVoidDataManager.GetIconNameOfSwVoid(sSwVoidSavedata.GetType(), sSwVoidSavedata.GetLevel() );
                
                SwVoidIcon.gameObject.SetActive(true);
            }
            else {
                SwVoidIcon.gameObject.SetActive(false);
            }
        }
        else {
            SwVoidIcon.gameObject.SetActive(false);
        }
    }

    public void WaitForSwVoid() {
        UIMsgBox.instance.ShowMessage( UIMsgBox.instance, string.Empty , UIMsg.UIMsgType.TYPE_NONE , UIMsg.UIMsgEvents.WAITING_SW_VOID );
    }

    public void StopWaiting() {
        // Closes the message only if it is still the waiting one, so a different dialog opened
        // meanwhile stays up.
        if( UIMsgBox.instance.GetCurrentMessageEventID() == UIMsg.UIMsgEvents.WAITING_SW_VOID ) {
            UIMsgBox.instance.CloseMessage();
        }
    }

    public int GetTargetWeaponID() {
        return mTargetWeaponID;
    }
    
    public void SetTargetWeaponID( int id ) {
        mTargetWeaponID = id;
    }
    
    /// <summary>
    /// Asks the user state to pick a weapon to promote. A positive ID marks today's push as done
    /// and opens the upgrade offer for the weapon found at that ID in GetWeapons; 0 or below shows
    /// nothing.
    /// </summary>
    public void CheckWeaponUpgradePush() {
        mUserState.GeneratePushUpgradeWeaponID();
        if( mUserState.GetWeaponUpgradePushID() > 0 ) {
            mUserState.SetTodayUpgradeHasPushed( true );

            GameObject uiResource = Resources.Load( "UI/Menu/IAP/Prefab/WeaponUpgradePush" ) as GameObject;
            GameObject ui = ( GameObject ) Instantiate( uiResource );

            WeaponUpgradePushScript script = ui.GetComponent<WeaponUpgradePushScript>();

            script.Init(mUserState.GetWeapons()[mUserState.GetWeaponUpgradePushID()]);
        }
    }
}
