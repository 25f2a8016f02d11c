/*
 * Drives a nickname-change panel that shows the current name, takes a new one, and gates renaming
 * behind a name check and a confirmation dialog. The mCanSubmit flag ties the steps together:
 * Register_CheckNickName clears it while a check request is out, Register_CheckNickNameResult sets
 * it again only on success, and the confirm button opens a dialog only while it is set. Each
 * dialog carries an event id, which tells OnMsgButtonClick whether to send the rename request or
 * open the top-up page.
 */
using UnityEngine;

public class EditNamePageScript : MonoBehaviour, UIMsgListener
{
	public GameObject ConfirmBtn;
	public GameObject CancelBtn;

	public UIInput Input_RegisterNickName;	   // 玩家修改昵称
	public UILabel Register_NickNameResult;	   // 玩家修改昵称反馈
	public UILabel Nickname_Description;
	public UILabel OldNameLabel;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no panel exists.
	/// </summary>
	public static EditNamePageScript mInstance;

	/// <summary>
	/// Guards the confirm button; it is set back to true on every enable and whenever the input
	/// field is tapped.
	/// </summary>
	private bool mCanSubmit = true;

#region Init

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
        // All three controls share OnButtonClick, which branches on the object that was clicked.
        UIEventListener.Get(ConfirmBtn).onClick += new UIEventListener.VoidDelegate(OnButtonClick);
        UIEventListener.Get(CancelBtn).onClick += new UIEventListener.VoidDelegate(OnButtonClick);
        UIEventListener.Get(Input_RegisterNickName.gameObject).onClick += new UIEventListener.VoidDelegate(OnButtonClick);
	}

	void OnEnable()
	{
		mCanSubmit = true;
		// Resets the panel on each enable so that a reopened page does not keep the previous
		// attempt's text or colours.
		OldNameLabel.text = Lobby.GetInstance().GetUserName();
		Register_NickNameResult.text = string.Empty;
		Nickname_Description.color = Color.white;
		Input_RegisterNickName.value = string.Empty;
	}

	void Update() 
	{
	}

#endregion

	public void OnButtonClick(GameObject go)
	{
		// 返回
		if (go == CancelBtn)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			// Restores the avatar frame and models on the player info page before this panel hides
			// itself.
			PlayerInfoUI.mLocalInstance.AvatarFrame.SetActive(true);
			PlayerInfoUI.mLocalInstance.ShowModels();
			gameObject.SetActive(false);
		}
		// 更改昵称
		else if (go == Input_RegisterNickName.gameObject)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			Register_NickNameResult.text = string.Empty;
			Nickname_Description.color = Color.white;
			// Tapping the field clears earlier feedback and allows submitting again.
			mCanSubmit = true;
		}
		// 确定
		else if (go == ConfirmBtn)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			if (mCanSubmit)
			{
				// A balance of 100 or more opens the dialog tagged 64, which confirms the rename;
				// a lower balance, such as 99, opens the dialog tagged 3, which offers a top-up.
				if (GameApp.GetInstance().GetUserState().GetMithril() >= 100)
				{
					UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_SPHINT_4", 100), (byte)UIMsg.UIMsgButtonType.OK_CANCEL, 64); // 点击确定直接扣钱，并且发消息改名
				}
				else
				{
					UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_2"), (byte)UIMsg.UIMsgButtonType.OK_CANCEL, 3);  // 充值弹窗
				}
			}
		}	
	}

	// 检查昵称是否合法
	public void Register_CheckNickName()
	{
		// An empty value sends no request and shows the error text in red; in both branches
		// submitting stays blocked until a result arrives or the field is tapped.
		if (Input_RegisterNickName.value.Length > 0)
		{
			SwAccountNameCheckRequest tRequest = new SwAccountNameCheckRequest(Input_RegisterNickName.value);
			GameApp.GetInstance().GetWWWManager().SendRequest(tRequest);

			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_14");
			Register_NickNameResult.color = Color.white;
			Nickname_Description.color = Color.white;
			mCanSubmit = false;
		}
		else
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.red;
			mCanSubmit = false;
		}
	}
	// 昵称结果
	public void Register_CheckNickNameResult(int code)
	{
		if (code == SwErrorCode.SUCCESS)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_16");
			Register_NickNameResult.color = Color.green;
			Nickname_Description.color = Color.green;
			// Only a SUCCESS code allows submitting again; codes not listed here leave the labels
			// and the flag unchanged.
			mCanSubmit = true;
		}
		else if (code == SwErrorCode.RENAME_NAME_EXIST || code == SwErrorCode.ACCOUNT_NAME_EXIST)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_17");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.white;
			mCanSubmit = false;
		}
		else if (code == SwErrorCode.RENAME_NAME_INVALID || code == SwErrorCode.ACCOUNT_NAME_INVALID)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.red;
			mCanSubmit = false;
		}
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// 更改昵称
		if (whichMsg.EventId == 64)
		{
            // 确定
            if (buttonId == UIMsg.UIMsgButton.Button_Ok)
			{
				// 改名
				string nickName = Input_RegisterNickName.value;
				// The rename request carries the text that is in the input field at this moment.
				SwAccountRenameRequest request = new SwAccountRenameRequest(nickName);
				GameApp.GetInstance().GetWWWManager().SendRequest(request);

				UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_12"), (byte)UIMsg.UIMsgButtonType.WAIT);
				UIMsgBox.instance.CloseMessage();
			}
			// 取消
			else
			{
				UIMsgBox.instance.CloseMessage();
			}
		}
		// 充值
		else if (whichMsg.EventId == 3)
		{
			// 前往充值
			if (buttonId == UIMsg.UIMsgButton.Button_Ok)
			{
				UIMsgBox.instance.CloseMessage();
				IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
			}
			// 取消
			else
			{
				UIMsgBox.instance.CloseMessage();
			}
		}
	}
}
