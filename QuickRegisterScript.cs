/*
 * Offers the choice between quick play and full registration. Start fills both titles and tips
 * according to HasGuestAccount, so HasGuestAccount, UserId and IsFromOption must be set before
 * Start runs. Quick play hands off to the main menu's quick registration. Detailed registration
 * opens the account page, either on the live options page or by opening the options from the main
 * menu.
 */
using UnityEngine;
using MainMenu2DScript = MainMenuScript;

public class QuickRegisterScript : MonoBehaviour
{
	public GameObject QuickRegister;
	public GameObject DetailRegister;

	public UILabel QuickPlayTitle;
	public UILabel QuickPlayTips;
	
	public UILabel RegisterTitle;
	public UILabel RegisterTips;

	public bool HasGuestAccount = false;
	public int UserId;

	public bool IsFromOption = false;
	// Use this for initialization

	private void Start()
	{
		UIEventListener.Get(QuickRegister).onClick += OnButtonClick;
		UIEventListener.Get(DetailRegister).onClick += OnButtonClick;

		if (true == HasGuestAccount)
		{
			QuickPlayTitle.text = LocalizationManager.GetInstance().GetString("LOC_QUICKPLAY_02");
			// With a guest account the tip includes its name; for example, UserId 42 gives
			// "Guest42".
			QuickPlayTips.text = LocalizationManager.GetInstance().GetString("LOC_QUICKPLAY_TIPS_02", "Guest" + UserId.ToString());
			RegisterTitle.text = LocalizationManager.GetInstance().GetString("LOC_ACCOUNTPLAY_02");
			RegisterTips.text = LocalizationManager.GetInstance().GetString("LOC_ACCOUNTPLAY_TIPS_02");
			
			if (IsFromOption)
			{//从设置里来的
				// Coming from the options, a guest skips this choice and goes straight to the
				// account page.
				OnButtonClick(DetailRegister);
			}
		}
		else
		{
			QuickPlayTitle.text = LocalizationManager.GetInstance().GetString("LOC_QUICKPLAY_01");
			QuickPlayTips.text = LocalizationManager.GetInstance().GetString("LOC_QUICKPLAY_TIPS_01");
			RegisterTitle.text = LocalizationManager.GetInstance().GetString("LOC_ACCOUNTPLAY_01");
			RegisterTips.text = LocalizationManager.GetInstance().GetString("LOC_ACCOUNTPLAY_TIPS_01");
		}
	}

	void OnButtonClick(GameObject go)
	{
		if (go == QuickRegister)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			LoginPageScript.mTurnToRegister = false;
			
			if (MainMenu2DScript.mInstance != null)
			{
				MainMenu2DScript.mInstance.GoMultiMenuForQuickRegist();
			}

			if (IsFromOption && OptionUIScript.mInstance != null)
			{
				OptionUIScript.mInstance.Exit();
			}
			Destroy (gameObject);
			UIMsgBox.instance.CloseMessage();
		}
		else if (go == DetailRegister)
		{	
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			
			if (IsFromOption)
			{
				// Relies on OptionMainPageScript.mInstance, which is set while its options page
				// exists.
				OptionMainPageScript.mInstance.OpenAccountPage();
			}
			else
			if (MainMenu2DScript.mInstance != null)
			{
				MainMenu2DScript.mInstance.OnButtonClick(MainMenu2DScript.mInstance.OptionButton);
				// OptionMainPageScript.Start reads these flags, so an options page that starts
				// after this click opens the account page directly.
				LoginPageScript.mTurnToRegister = false;
				LoginPageScript.mTurnToAccount = true;
			}

			Destroy(gameObject);
		}
	}
}
