/*
 * Asks the login server what it knows about this device's UUID, then either reports an existing
 * registered account or opens the quick-register form. ReadData fills mHasRegistered and then
 * either the email and name or mHasGuestAccount and a guest user id, and ProcessLogic picks its
 * branch from those values. mIsFromOption sends every message to the option page instead of the
 * main menu. OnTimeOut and OnResponseError only show a message box.
 */
using System;
using UnityEngine;
using MainMenu2DScript = MainMenuScript;

public class SwAccountUdidCheckRequest : SwLoginRequest
{
	/// <summary>
	/// Set when the request starts from the options screen; it selects OptionMainPageScript over
	/// the menu scripts for all messages and is passed to the quick-register form.
	/// </summary>
	protected bool mIsFromOption;

	protected bool mHasRegistered;

	protected bool mHasGuestAccount;

	protected string mReceiveEmail;

	protected string mReceiveName;

	protected int mReceiveUserId;

	public SwAccountUdidCheckRequest(bool isFromOption)
	{
		this.mIsFromOption = isFromOption;
	}

	protected override string GetUrl()
	{
		string uUID = GameApp.GetInstance().UUID;
		this.mSign = SwLoginRequest.Hash(uUID);
		UserState userState = GameApp.GetInstance().GetUserState();
		// Only the UUID, version and platform are sent, with mSign as the unencoded test
		// parameter.
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountUdidCheck?udid=" + SwLoginRequest.ToBase64String(uUID) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString()) + "&test=" + this.mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// The reply layout branches on this flag. A registered account carries email and name;
			// otherwise a guest flag follows, and a user id comes only if that flag is set.
			this.mHasRegistered = bb.ReadBool();
			if (this.mHasRegistered)
			{
				this.mReceiveEmail = bb.ReadStringShortLength();
				this.mReceiveName = bb.ReadStringShortLength();
			}
			else
			{
				this.mHasGuestAccount = bb.ReadBool();
				if (this.mHasGuestAccount)
				{
					// Without a guest account this read is skipped and mReceiveUserId stays 0.
					this.mReceiveUserId = bb.ReadInt();
				}
			}
		}
	}

	public override void ProcessLogic()
	{
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			if (this.mHasRegistered)
			{
				if (this.mIsFromOption)
				{
					// LOC_SPHINT6 is formatted with the email and name read from the reply.
					UIMsgBox.instance.ShowMessage(OptionMainPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_SPHINT6",
						this.mReceiveEmail,
						this.mReceiveName
					), 11, 62);
				}
				else
				{
					UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_SPHINT6",
						this.mReceiveEmail,
						this.mReceiveName
					), 11, 62);
				}
				// For a registered device the register tutorial is marked as watched rather than
				// triggered.
				TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.REGISTER_TUTORIAL, true);
			}
			else
			{
				// Any open box is closed before the quick-register prefab is instantiated at (0,
				// 1500, 0).
				UIMsgBox.instance.CloseMessage();
				GameObject quickRegisterPrefab = Resources.Load("UI/Menu/OptionUI/Prefab/QuickRegisterUI") as GameObject;
				GameObject quickRegisterUI = (GameObject)UnityEngine.Object.Instantiate(quickRegisterPrefab, new Vector3(0f, 1500f, 0f), Quaternion.identity);
				QuickRegisterScript quickRegister = quickRegisterUI.GetComponent<QuickRegisterScript>();
				// The values are passed only if the prefab carries a QuickRegisterScript;
				// otherwise the form opens without them.
				if (null != quickRegister)
				{
					quickRegister.HasGuestAccount = this.mHasGuestAccount;
					quickRegister.UserId = this.mReceiveUserId;
					quickRegister.IsFromOption = this.mIsFromOption;
				}
				// The register tutorial is triggered whenever the form is shown, whether or not a
				// guest account exists.
				TutorialManager.GetInstance().Trigger(TutorialTriggerType.REGISTER_TUTORIAL);
			}
		}
		else if (this.mReceiveErrorCode == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			// When the request comes from options and the option page has no instance, nothing is
			// shown and the menu scripts are not tried.
			if (this.mIsFromOption)
			{
				if (OptionMainPageScript.mInstance != null)
				{
					UIMsgBox.instance.ShowErrorCodeMessage(OptionMainPageScript.mInstance, this.mReceiveErrorCode, 16);
				}
			}
			else if (MainMenuScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(MainMenuScript.mInstance, this.mReceiveErrorCode, 16);
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(MainMenu2DScript.mInstance, this.mReceiveErrorCode, 16);
			}
		}
		else if (this.mIsFromOption)
		{
			if (OptionMainPageScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(OptionMainPageScript.mInstance, this.mReceiveErrorCode, 17);
			}
		}
		else if (MainMenuScript.mInstance != null)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(MainMenuScript.mInstance, this.mReceiveErrorCode, 17);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(MainMenu2DScript.mInstance, this.mReceiveErrorCode, 17);
		}
	}

	/// <summary>
	/// A timeout shows LOC_MESSEGE_7 on the option page or on the first open menu, using the same
	/// routing as ProcessLogic.
	/// </summary>
	public override void OnTimeOut()
	{
		if (this.mIsFromOption)
		{
			if (OptionMainPageScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(OptionMainPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
			}
		}
		else if (MainMenuScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
		}
	}

	/// <summary>
	/// Same as OnTimeOut except for the last ShowMessage argument.
	/// </summary>
	public override void OnResponseError()
	{
		if (this.mIsFromOption)
		{
			if (OptionMainPageScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(OptionMainPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
			}
		}
		else if (MainMenuScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
		}
	}
}
