/*
 * Runs a password prompt: Start sends clicks on the exit, cancel and login buttons and on the
 * password field to OnButtonClick. Cancelling reports a failed login to the main menu and destroys
 * the prompt. Logging in first runs CheckPassword, and only a non-empty password is stored in the
 * user state before the main menu's Login is called.
 */
using UnityEngine;
using System;
using MainMenu2DScript = MainMenuScript;

public class NewPasswordPageScript : MonoBehaviour
{
	public GameObject exitBtn;
	public GameObject LoginBtn;
	public GameObject CancelBtn;
	public UIInput Input_LoginPassword;
	public UILabel Register_PasswordResult;
	
	/// <summary>
	/// Set only by CheckPassword and read right after it in the login branch.
	/// </summary>
	bool isEmptyPassword = false;
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (exitBtn).onClick += OnButtonClick;
		UIEventListener.Get (LoginBtn).onClick += OnButtonClick;
		UIEventListener.Get (CancelBtn).onClick += OnButtonClick;
		UIEventListener.Get (Input_LoginPassword.gameObject).onClick += OnButtonClick;
		
		isEmptyPassword = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnButtonClick (GameObject go)
	{
		if (go == exitBtn || go == CancelBtn)
		{//Return
			AudioManager.GetInstance().PlaySound (AudioName.MENU_BOTTON_CANCEL);
			
			if (MainMenu2DScript.mInstance != null)
				MainMenu2DScript.mInstance.OnLoginFail();

			Destroy (this.gameObject);
			return;
		}

		if (go == LoginBtn)
		{//Login
			AudioManager.GetInstance().PlaySound (AudioName.MENU_BOTTON_OK);
			
			CheckPassword();
			if (!isEmptyPassword)
			{
				if (MainMenu2DScript.mInstance != null)
				{
					GameApp.GetInstance().GetUserState().SetOnlinePassword(Input_LoginPassword.value);
					MainMenu2DScript.mInstance.Login();

					// Destroy sits inside the main-menu check, so with no main menu instance the
					// prompt stays open and nothing is stored.
					Destroy (this.gameObject);
				}
			}
			
		}
		else if (go == Input_LoginPassword.gameObject)
		{
			AudioManager.GetInstance().PlaySound (AudioName.MENU_BOTTON_OK);
			// Clicking the field clears any error shown earlier by CheckPassword.
			Register_PasswordResult.text = String.Empty;
		}
	}
	
	public void CheckPassword()
	{
		// Only an empty string counts as invalid; a password of a single space passes.
		if (Input_LoginPassword.value.Length == 0)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordResult.color = Color.red;
			isEmptyPassword = true;
			return;
		}
		
		isEmptyPassword = false;
		return;
	}
}
