/*
 * Drives a contact page: Start wires six buttons to one OnClick handler, picks a platform tag, and
 * hides each follow button's AddMithril child when the user state already records that follow.
 * OnEnable shows the device UUID whenever the page becomes active. OnClick plays a confirm sound
 * and then, depending on the button, opens an external page, sets a tip on the option UI, or
 * builds a mailto link that carries the user ID, language, device model, OS and UUID. mInstance
 * exposes the live component and is cleared on destroy.
 */
using UnityEngine;

public class ContactPageScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and reset to null in OnDestroy; callers should read it only while a contact
    /// page exists.
    /// </summary>
    public static ContactPageScript mInstance;

    public GameObject FacebookBtn;
    public GameObject TwitterBtn;
    public GameObject Tip1;
    public GameObject Tip2;
    public GameObject Contact;
    public GameObject Bug;

    public UILabel DeviceID;

    bool refreshed = false;
    float refreshInterval = 0.0f;

    /// <summary>
    /// Appended to both mail subjects. It stays empty on platforms other than iPhone, Android and
    /// WP8, so on those platforms the subject carries no tag.
    /// </summary>
    string platformString = string.Empty;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

	// Use this for initialization
	void Start ()
    {
        // All six buttons share OnClick, which tells them apart by comparing the sender with these
        // fields in order.
        UIEventListener.Get(FacebookBtn).onClick += OnClick;
        UIEventListener.Get(TwitterBtn).onClick += OnClick;
        UIEventListener.Get(Tip1).onClick += OnClick;
        UIEventListener.Get(Tip2).onClick += OnClick;
        UIEventListener.Get(Contact).onClick += OnClick;
        UIEventListener.Get(Bug).onClick += OnClick;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformString = "[IOS]";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            platformString = "[Android]";
        }
        else if (Application.platform == RuntimePlatform.WP8Player )
        {
            platformString = "[WP]";
        }

        // Checked only here in Start; nothing in this class checks the follow flags again while
        // the page is alive.
        if (GameApp.GetInstance().GetUserState().GetFollowFacebook())
        {
            FacebookBtn.transform.FindChild("AddMithril").gameObject.SetActive(false);
        }

        if (GameApp.GetInstance().GetUserState().GetFollowTwitter())
        {
            TwitterBtn.transform.FindChild("AddMithril").gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        // Runs each time the page is enabled. When the UUID is null or empty, the label keeps
        // whatever text it already had.
        if (GameApp.GetInstance().UUID != null && GameApp.GetInstance().UUID != string.Empty)
        {
            DeviceID.text = GameApp.GetInstance().UUID;
        }
    }
	
    void OnClick(GameObject go)
    {
        if (go == FacebookBtn)
        {
            // 前往Facebook的页面
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // Set before OpenURL, so the flag is already in place by the time the app leaves the
            // foreground.
            ApplicationPauseManager.mInstance.FacebookClicked = true;
            string uri = "https://www.facebook.com/examplestudio";
            Application.OpenURL(uri);
        }
        else if (go == TwitterBtn)
        {
            // 前往Twitter
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            ApplicationPauseManager.mInstance.TwitterClicked = true;
            string uri = "https://twitter.com/ExampleStudio";
            Application.OpenURL(uri);
        }
        else if (go == Tip1)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // Passes a localization key, not display text, to the option UI.
            OptionUIScript.mInstance.SetTip("LOC_CONTACT_BUG_TIPS");
        }
        else if (go == Tip2)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            OptionUIScript.mInstance.SetTip("LOC_CONTACT_CONTACT_TIPS");
        }
        else if (go == Contact)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // The platform tag follows the localized subject directly, e.g. the subject text
            // followed by "[Android]".
            string subject = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_1") + platformString;

            string content = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_2");

            string helloWords = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_3");

            string gameInfo = "Version 1.27";

            string IDInfo = "ID: " + GameApp.GetInstance().GetUserState().GetOnlineUserId();

            string langInfo = "Language: " + LocalizationManager.GetInstance().currentLanguage;

            string deviceInfo = "Device: " + SystemInfo.deviceModel;

            string systemInfo = "System: " + SystemInfo.operatingSystem;

            string udidInfo = "UUID: " + GameApp.GetInstance().UUID;

            // %0A is an encoded line feed. The six in a row leave five blank lines between the
            // body prompt and the greeting, and each info line after that is separated by one.
            string url = "mailto:support@studio.example?subject=" + subject + "&body=" + content + "%0A%0A%0A%0A%0A%0A" +
                helloWords + "%0A" + gameInfo + "%0A" + IDInfo + "%0A" + langInfo + "%0A" + deviceInfo + "%0A" + systemInfo +
                "%0A" + udidInfo;

            // Only spaces are encoded, each becoming %20. All other characters in the localized
            // strings, the model name or the OS string pass through as they are.
            Application.OpenURL(url.Replace(" ", "%20"));
        }
        else if (go == Bug)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // Builds the same message layout as Contact, but uses report-mail keys 4 to 6 in place
            // of 1 to 3.
            string subject = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_4") +platformString;

            string content = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_5");

            string helloWords = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_6");

            string gameInfo = "Version 1.27";

            string IDInfo = "ID: " + GameApp.GetInstance().GetUserState().GetOnlineUserId();

            string langInfo = "Language: " + LocalizationManager.GetInstance().currentLanguage;

            string deviceInfo = "Device: " + SystemInfo.deviceModel;

            string systemInfo = "System: " + SystemInfo.operatingSystem;

            string udidInfo = "UUID: " + GameApp.GetInstance().UUID;

            string url = "mailto:support@studio.example?subject=" + subject + "&body=" + content + "%0A%0A%0A%0A%0A%0A" +
                helloWords + "%0A" + gameInfo + "%0A" + IDInfo + "%0A" + langInfo + "%0A" + deviceInfo + "%0A" + systemInfo +
                "%0A" + udidInfo;

            Application.OpenURL(url.Replace(" ", "%20"));
        }
    }
}
