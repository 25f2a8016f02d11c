/*
 * Controls the loadout screen, switching between a loadout page and a skill page and handling the
 * way back to the lobby. Awake publishes the instance through a static field, and Start attaches
 * the exit handler. Leaving saves the current customization, hides both pages and the screen,
 * shows the lobby, then sends a loadout upload and a store data upload.
 */
using UnityEngine;

public class LoadoutUIScript : MonoBehaviour, UIMsgListener
{
    public static LoadoutUIScript Instance = null;
    public GameObject ExitButton;

    public LoadoutPageScript LoadoutPage;
    public SkillPageScript SkillPage;

    public int CurrentVsTabId = 0;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // ExitButton must be assigned before Start, since the click handler is attached to it
        // here.
        UIEventListener.Get(ExitButton).onClick += this.OnButtonClick;
    }

    public void OnButtonClick(GameObject go)
    {
        if (go == ExitButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);

            // While the customize panel is active, an exit click only asks the loadout page to get
            // ready to leave customization and returns, so the screen stays open.
            if (CustomizeUIScript.mInstance != null && CustomizeUIScript.mInstance.gameObject.activeSelf)
            {
                LoadoutPage.ReadyToLeaveCustomize();
                return;
            }

            SaveCurrentCustomize();
            HideLoadoutUI();
            LobbyScript.mInstance.ShowLobbyUI();

            // The store data request is built from the current user state.
            UploadLoadoutRequest req = new UploadLoadoutRequest();
            GameApp.GetInstance().GetNetworkManager().SendRequest(req);

            UploadStoreDataRequest r = new UploadStoreDataRequest(GameApp.GetInstance().GetUserState());
            GameApp.GetInstance().GetNetworkManager().SendRequest(r);
        }
    }

    /// <summary>
    /// Unlike an exit click, this leaves customization and then always carries on with the full
    /// exit.
    /// </summary>
    public void Leave()
    {
        if (CustomizeUIScript.mInstance != null && CustomizeUIScript.mInstance.gameObject.activeSelf)
        {
            LoadoutPage.LeaveCustomize();
        }

        SaveCurrentCustomize();
        HideLoadoutUI();
        LobbyScript.mInstance.ShowLobbyUI();

        UploadLoadoutRequest req = new UploadLoadoutRequest();
        GameApp.GetInstance().GetNetworkManager().SendRequest(req);

        UploadStoreDataRequest r = new UploadStoreDataRequest(GameApp.GetInstance().GetUserState());
        GameApp.GetInstance().GetNetworkManager().SendRequest(r);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
    }

    public void OpenSkillPage()
    {
        // Pages are switched as a pair, so only one of them is shown.
        LoadoutPage.HideLoadoutPage();
        SkillPage.ShowSkillPage();
    }

    public void OpenLoadoutPage()
    {
        LoadoutPage.ShowLoadoutPage();
        SkillPage.HideSkillPage();
    }

    public void ShowLoadoutUI()
    {
        this.gameObject.SetActive(true);
        // Opening always starts on the loadout page before the first-combat tutorial trigger
        // fires.
        OpenLoadoutPage();
        TutorialManager.GetInstance().Trigger(TutorialTriggerType.FIRST_COMBAT);
    }

    public void HideLoadoutUI()
    {
        LoadoutPage.HideLoadoutPage();
        SkillPage.HideSkillPage();
        this.gameObject.SetActive(false);

    }

    public void SaveCurrentCustomize()
    {
        LoadoutPage.SaveCurrentCustomize();
    }
}
