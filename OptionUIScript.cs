/*
 * Hosts the options panel: OptionMainPageScript sits under MainPage, and a Tip overlay shows hints
 * set through SetTip. Closing, by the exit button or by Exit from another script, pushes changed
 * settings to any live in-game HUD objects, saves, unloads the atlas material and destroys the
 * panel.
 */
using UnityEngine;

public class OptionUIScript : MonoBehaviour
{
    public GameObject ExitButton;
    public GameObject MainPage;
    public GameObject Tip;
    public GameObject TipLabel;
    public UIAtlas  Atlas;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; QuickRegisterScript and VidioPageScript reach the
    /// panel through it.
    /// </summary>
    public static OptionUIScript mInstance = null;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(ExitButton).onClick += OnButtonClick;
        UIEventListener.Get(Tip).onClick += OnButtonClick;
    }
    public void OnButtonClick(GameObject go)
    {
        if (go == ExitButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);

            // Each HUD refresh has its own null check, so the same close works whether or not
            // those objects exist.
            if (ItemTween.GetInstance() != null)
                ItemTween.GetInstance().Fresh();

            if (JoystickHide.GetInstance() != null)
            {
                JoystickHide.GetInstance().Fresh();
            }
            if (JoystickManager.GetInstance() != null)
            {
                JoystickManager.GetInstance().ChangeSide();
            }
            if (BossStickManager.GetInstance() != null)
            {
                BossStickManager.GetInstance().ChangeSide();
            }
            if (GameApp.GetInstance().GetGameWorld() != null)
            {
                GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InputController.ResetSensitivity(
                    GameApp.GetInstance().GetUserState().TouchInputSensitivity);
            }

            if (StateAim.mInstance  != null)
                StateAim.mInstance.RefreshToggle();

            // Saving happens before the panel is destroyed and its assets unloaded.
            GameApp.GetInstance().Save();

            // The atlas material is unloaded explicitly, then unused assets are released after the
            // panel is marked for destruction.
            Resources.UnloadAsset(Atlas.spriteMaterial);
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
        }
        else if (go == Tip)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            Tip.SetActive(false);
        }
    }

    public OptionMainPageScript GetMainPageScript()
    {
        return MainPage.GetComponent<OptionMainPageScript>();
    }

    public void SetIsInMainMenu(bool isMainMenu)
    {
        GetMainPageScript().SetEnable(isMainMenu);
    }

    public void SetTip(string loc)
    {
        // The text is set before UILocalizationX.Refresh so the refresh sees the new value;
        // VidioPageScript passes a localization key here.
        TipLabel.GetComponent<UILabel>().text = loc;
        TipLabel.GetComponent<UILocalizationX>().Refresh();
        Tip.SetActive(true);
    }

    public void Exit()
    {
        OnButtonClick(ExitButton);
    }
}
