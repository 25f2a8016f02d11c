/*
 * Drives the options menu: each button opens one sub-page, toggles a setting or runs an action.
 * Opening a sub-page activates it, records it in CurrentPage, shows the shared BackBtn and hides
 * this menu; BackBtn reverses those steps. mIsMainMenu, set through SetEnable, decides whether the
 * video, account, contact and language entries work or show an "unavailable" message. Start also
 * reads LoginPageScript's static flags to jump to the account page, and OnMsgButtonClick answers
 * message boxes opened with this script as their listener.
 */
using UnityEngine;
using System;

public class OptionMainPageScript : MonoBehaviour, UIMsgListener
{
    /// <summary>
    /// Null before Start has run and after OnDestroy; QuickRegisterScript calls through it without
    /// a null check.
    /// </summary>
    public static OptionMainPageScript mInstance;

    public GameObject ControlBtn;
    public GameObject AudioBtn;
    public GameObject VideoBtn;
    public GameObject AccountBtn;
    public GameObject CreditsBtn;
    public GameObject ContactBtn;
    public GameObject LanguageBtn;
    public GameObject TutorialBtn;
    public GameObject PrivacyBtn;

    public GameObject AccountPage;
    public GameObject ControlPage;
    public GameObject AudioPage;
    public GameObject VideoPage;
    public GameObject CreditsPage;
    public GameObject ContactPage;
    public GameObject LanguagePage;

    public GameObject BackBtn;
    public GameObject QualitySettingBtn;
    public TweenPosition StaffRollTween;

    /// <summary>
    /// The sub-page that BackBtn closes; it stays null until a page is opened by a button,
    /// OpenAccountPage or SetCurrentPage.
    /// </summary>
    GameObject CurrentPage;

    /// <summary>
    /// False by default, so the restricted entries stay disabled unless SetEnable(true) is called.
    /// </summary>
    bool mIsMainMenu = false;

    public GameObject CheatBtn;


    public GameObject EnableIap;
    // Use this for initialization

    void Start()
    {
        mInstance = this;
        BackBtn.SetActive(false);
        UIEventListener.Get(ControlBtn).onClick += OnButtonClick;
        UIEventListener.Get(AudioBtn).onClick += OnButtonClick;
        UIEventListener.Get(VideoBtn).onClick += OnButtonClick;
        UIEventListener.Get(AccountBtn).onClick += OnButtonClick;
        UIEventListener.Get(CreditsBtn).onClick += OnButtonClick;
        UIEventListener.Get(ContactBtn).onClick += OnButtonClick;
        UIEventListener.Get(BackBtn).onClick += OnButtonClick;
        UIEventListener.Get(CheatBtn).onClick += OnButtonClick;
        UIEventListener.Get(LanguageBtn).onClick += OnButtonClick;
        UIEventListener.Get(TutorialBtn).onClick += OnButtonClick;
        UIEventListener.Get(QualitySettingBtn).onClick += OnButtonClick;
        UIEventListener.Get(PrivacyBtn).onClick += OnButtonClick;
        UIEventListener.Get(EnableIap).onClick += OnButtonClick;

        // Only the first set flag is acted on; mTurnToLogin and mTurnToRegister are left set here,
        // and only mTurnToAccount is cleared.
        if (LoginPageScript.mTurnToLogin)
        {
            ChangeToAccountPage();
        }
        else if (LoginPageScript.mTurnToRegister)
        {
            // Simulates an account click, so it goes through the registration check and honours
            // mIsMainMenu.
            OnButtonClick(AccountBtn);
        }
        else if (LoginPageScript.mTurnToAccount)
        {
            OpenAccountPage();
            LoginPageScript.mTurnToAccount = false;
        }
        // The greying runs once here, so SetEnable must be called before Start for the label
        // colours to match; later calls change only the click behaviour.
        if (!mIsMainMenu)
        {
            VideoBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(100,100,100,255);
            AccountBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(100,100,100,255);
            ContactBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(100,100,100,255);
            LanguageBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(100,100,100,255);
        }
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void SetCurrentPage(GameObject page)
    {
        CurrentPage = page;
    }

    public void OpenAccountPage()
    {
        // During a registration the Back button is not activated, which keeps the user on the
        // account page.
        if (!LoginPageScript.mTurnToRegister)
            BackBtn.SetActive(true);

        AccountPage.SetActive(true);
        CurrentPage = AccountPage;

        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        if (go == ControlBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            ControlPage.SetActive(true);
            CurrentPage = ControlPage;

            BackBtn.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (go == AudioBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            AudioPage.SetActive(true);
            CurrentPage = AudioPage;

            BackBtn.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (go == VideoBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            if (mIsMainMenu)
            {
                VideoPage.SetActive(true);
                CurrentPage = VideoPage;

                BackBtn.SetActive(true);
                gameObject.SetActive(false);
            }
            else
                ShowUnableMsg();
        }
        else if (go == AccountBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            if (mIsMainMenu)
            {
                // Registered users go straight to the account page; otherwise a UDID check is sent
                // when online, or a no-connection message is shown.
                if (GameApp.GetInstance().GetUserState().GetOnlineRegisted())
                    OpenAccountPage();
                else if (GameApp.GetInstance().IsConnectedToInternet())
                {
                    SwAccountUdidCheckRequest req = new SwAccountUdidCheckRequest(true);
                    GameApp.GetInstance().GetWWWManager().SendRequest(req);

                    // The wait message is skipped while another message box is showing or the
                    // tutorial UI is in the scene, so it does not stack over them.
                    if (!UIMsgBox.instance.IsMessageShow() && GameObject.Find("TutorialUI(Clone)") == null)
                        UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"), 7);
                }
                else
                {
                    UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
                }
            }
            else
                ShowUnableMsg();
        }
        else if (go == CreditsBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            // Reset before PlayForward restarts the credit roll from its start position each time
            // the page opens.
            StaffRollTween.Reset();
            StaffRollTween.PlayForward();

            CreditsPage.SetActive(true);
            CurrentPage = CreditsPage;

            BackBtn.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (go == ContactBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            if (mIsMainMenu)
            {
                ContactPage.SetActive(true);
                CurrentPage = ContactPage;

                BackBtn.SetActive(true);
                gameObject.SetActive(false);
            }
            else
                ShowUnableMsg();
        }
        else if (go == QualitySettingBtn)
        {
            // Flips between quality levels 0 and 1: level 0 becomes 1 and level 1 becomes 0.
            QualitySettings.SetQualityLevel(1 - QualitySettings.GetQualityLevel());
        }
        else if (go == BackBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            // Hides the page recorded when it was opened and brings this menu back.
            CurrentPage.SetActive(false);
            BackBtn.SetActive(false);
            gameObject.SetActive(true);
        }
        else if (go == CheatBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // Unlocks every level, weapon and piece of equipment, marks the tutorial as skipped
            // and saves at once so the change persists.
            GameApp.GetInstance().GetUserState().UnlockAllLevel_Weapons_Equips();
            GameApp.GetInstance().GetUserState().SetSkipTutorial(true);
            GameApp.GetInstance().Save();
        }
        else if (go == LanguageBtn)
        {
            if (mIsMainMenu)
            {
                AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
                LanguagePage.SetActive(true);
                CurrentPage = LanguagePage;

                BackBtn.SetActive(true);
                gameObject.SetActive(false);
            }
            else
                ShowUnableMsg();
        }
        else if (go == TutorialBtn)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.FREE_WATCH);
        }
        else if (go == PrivacyBtn)
        {
            // Opens the privacy policy page in the system browser; unlike most buttons, it plays
            // no sound.
            Application.OpenURL("http://www.gamestudio.example/en/yszc.php");
        }
        else if (go == EnableIap)
        {
            // Each click toggles the global in-app purchase switch.
            Global.ENABLE_IAP = !Global.ENABLE_IAP;
        }
    }

    void ChangeToAccountPage()
    {
        // Unlike OpenAccountPage, this leaves BackBtn and CurrentPage unchanged, so no Back button
        // is offered on this path.
        AccountPage.SetActive(true);
        gameObject.SetActive(false);
    }

    void ShowUnableMsg()
    {
        UIMsgBox.instance.ShowOptionUnabledMessage(this);
    }

    public void SetEnable(bool isMain)
    {
        // Only stores the flag; OnButtonClick checks it on each click.
        mIsMainMenu = isMain;
    }

    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // For event 62 the sound and close run for every button, Cancel flags a return to login
        // and shows the account page, and Yes retries the login when online.
        if (whichMsg.EventId == 62
           )
        {//后台时，用户已经在其它终端登陆过

            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            UIMsgBox.instance.CloseMessage();
            if (buttonId == UIMsg.UIMsgButton.Cancel)//退出
            {
                LoginPageScript.mTurnToLogin = true;
                ChangeToAccountPage();
            }
            else if (buttonId == UIMsg.UIMsgButton.Yes)
            {
                if (GameApp.GetInstance().IsConnectedToInternet())
                {
                    // The account page is shown before the login request is sent, and the wait
                    // message uses the same open-box and tutorial guard as the account button.
                    ChangeToAccountPage();
                    SwAccountLoginRequest req = new SwAccountLoginRequest(true);
                    GameApp.GetInstance().GetWWWManager().SendRequest(req);


                    if (!UIMsgBox.instance.IsMessageShow() && GameObject.Find("TutorialUI(Clone)") == null)
                        UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"), 7);
                }
                else
                {
                    UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
                }
            }
        }

        else if (whichMsg.EventId == 16)
        {
            // Only Yes is handled for event 16; other buttons leave the box open and play no
            // sound.
            if (buttonId == UIMsg.UIMsgButton.Yes)
            {
                UIMsgBox.instance.CloseMessage();
                if (GameApp.GetInstance().GetUserState().GetOnlineRegisted())
                    GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
				// Opens the store page for the build: 0 for GooglePlay, 1 for Kindle, and nothing
				// for any other version.
				switch (AndroidConstant.version)
				{
				case AndroidConstant.Version.GooglePlay:
					AndroidPluginScript.ShowAppUrl (0);
					break;
				case AndroidConstant.Version.Kindle:
					AndroidPluginScript.ShowAppUrl(1);
					break;
				default:
					break;
				}
            }
        }

        else
        {
            // Any other message box sent to this listener is simply closed.
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            UIMsgBox.instance.CloseMessage();
        }
    }
}
