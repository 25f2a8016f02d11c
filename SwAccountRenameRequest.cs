/*
 * Sends a nickname change for the online user to the login server and, on success, applies the
 * name the server returns. GetUrl builds the query from the user id, the encoded requested name
 * and a hash of the id. ReadData reads an error code, and reads the confirmed name only on
 * success. ProcessLogic then updates user state, saves, and notifies the lobby, the friend and
 * player services, and any open name UI. On failure it only shows the error and passes the code to
 * the edit page.
 */
#define DEBUG_MSG_ON
#define DEBUG_STR_ON
using System.Text;
using UnityEngine;

public class SwAccountRenameRequest : SwLoginRequest
{
    protected string mSendName;
    protected string mReceiveName;

    public SwAccountRenameRequest(string name)
    {
        mSendName = name;
    }

    protected override string GetUrl()
    {
        // The signature is a hash of the online user id alone; it is stored in mSign before the
        // URL sends it as the test parameter.
        mSign = Hash(GameApp.GetInstance().GetUserState().GetOnlineUserId().ToString());

        return "http://" + LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountRename?" +
            "userId=" + GameApp.GetInstance().GetUserState().GetOnlineUserId().ToString() +
            "&nickname=" + ToBase64String(mSendName) +
            "&test=" + mSign;
    }

    protected override void ReadData(BytesBuffer bb)
    {
        mReceiveErrorCode = bb.ReadInt();

        if (mReceiveErrorCode == SwErrorCode.SUCCESS)
        {
            // The name is read only on success; on failure mReceiveName stays null.
            mReceiveName = bb.ReadStringShortLength();
        }
    }

    public override void ProcessLogic()
    {
        if (mReceiveErrorCode == SwErrorCode.SUCCESS)
        {
            UserState state = GameApp.GetInstance().GetUserState();
            state.SetOnlineNickname(mReceiveName);

            // Charges 100 mithril for the rename and adds the same 100 to the rename-cost tally,
            // so the two figures move together.
            state.BuyWithMithril(100);
			state.AnalysisManager.mithrilInfo.RenameCost += 100;

            // Save runs after the new nickname and the charge are applied, so both are persisted
            // together.
            GameApp.GetInstance().Save();

            Lobby.GetInstance().SetUserName(mReceiveName);

            // The friend and player services are told of the new name only when a connection is
            // present.
            if (GameApp.GetInstance().IsConnectedToInternet()) {
                SwFriendRenameRequest request = new SwFriendRenameRequest();
                GameApp.GetInstance().GetWWWManager().SendRequest(request);

                PlayerRenameRequest request2 = new PlayerRenameRequest(mReceiveName);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request2);
            }

            // 이름 변경 창이 떠 있으면 그쪽으로 통보 해준다.
            if (EditNamePageScript.mInstance != null)
            {
                UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_SPHINT12"));
                EditNamePageScript.mInstance.Register_CheckNickNameResult(mReceiveErrorCode);
                // After reporting the result, closes the edit page by invoking its own cancel
                // button handler.
                EditNamePageScript.mInstance.OnButtonClick(EditNamePageScript.mInstance.CancelBtn);
            }

            if (PlayerInfoUI.mLocalInstance != null)
                PlayerInfoUI.mLocalInstance.PlayerName.text = Lobby.GetInstance().GetUserName();
        }
        else
        {
            // 닉네임 변경 실패 메시지 창.
            UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);

            if (EditNamePageScript.mInstance != null)
            {
                // The edit page is given the failure code but is not closed here.
                EditNamePageScript.mInstance.Register_CheckNickNameResult(mReceiveErrorCode);
            }
        }
    }
}
