/*
 * Asks the login server to change the password for the online user, with a language flag, and
 * shows a message box chosen by the returned code. GetUrl builds the query, ReadData keeps only
 * the error code, and ProcessLogic picks the message.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class SwModifyPasswordRequest : SwLoginRequest
{
    public SwModifyPasswordRequest():base()
    {
    }

	protected override string GetUrl()
	{
		mSign = Hash(GameApp.GetInstance().GetUserState().GetOnlineUserId().ToString());

        // Either Chinese variant gives 1 and any other language gives 0. For example, traditional
        // Chinese sends language=1.
        int languageId = 0;
        if (LocalizationManager.GetInstance().currentLanguage == EUserLanguage.CHINESE_SIMPLIFIED ||
            LocalizationManager.GetInstance().currentLanguage == EUserLanguage.CHINESE_TRADITIONAL) {
            languageId = 1;
        }

		// Unlike ver and platform, userId and language are sent as plain text, not Base64.
		return "http://"+LOGIN_SERVER_ADDRESS+"/Sw2/SwModifyPasswordRequest?" 
		+ "userId=" + GameApp.GetInstance().GetUserState().GetOnlineUserId()
		+ "&ver=" + ToBase64String("124")
		+ "&platform=" + ToBase64String(((int)Platform).ToString())
        + "&language=" + languageId.ToString()
        + "&test=" + mSign;
	}
	
	protected override void ReadData (BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
	}
	
	public override void ProcessLogic ()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
            // The success message is formatted with the online email held in the user state.
            UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_CHANGE_PW_08", 
                GameApp.GetInstance().GetUserState().GetOnlineEmail()));
		}
        else if (mReceiveErrorCode == SwErrorCode.LOGIN_VERSION_MISMATCH)
        {
            // A version mismatch uses the overload that takes the login page instance and an extra
            // byte argument. Every other failure uses the plain overload.
            UIMsgBox.instance.ShowErrorCodeMessage(LoginPageScript.mInstance, mReceiveErrorCode, (byte)16);
        }
        else
        {
            UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
        }
	}
}
