/*
 * Parses the server's reply to an account or guest login and applies it to the client. ReadData
 * decodes the login header, profile and loadouts. For normal and guest users it also reads the
 * save counters and, if sent, a saved-progress record. ProcessLogic then either tears down the
 * network on failure or bad save data, or stores the channel, lobby flags and a new online player
 * and hands the outcome to the open main menu.
 */
using UnityEngine;
using System;
using MainMenu2DScript = MainMenuScript;

public class RoleLoginResponse : Response {
    /// <summary>
    /// False means the server refused the login, and nothing else is read.
    /// </summary>
    private bool mSuccess;
    /// <summary>
    /// Set true once the login succeeds and reset to false if the saved record cannot be parsed, so
    /// the two flags tell a refused login apart from corrupt save data.
    /// </summary>
    private bool mDataValid;

    private int mChannelId;
    private bool mIsRegist;
    private EUserType mUserType;
    private bool mNeedResetFriendTime;
    private bool mFirstBossChallenge;
    private bool mEnableMutantMode;
    private int mSaveNum;
    private bool mSendDownloadData;
    private bool mCanUploadData;

    private string mName;
    private int mExp;
    private byte mPrestige;

    private byte mCustomizeSize;
    private byte mPvpSkillGridSize;
    private byte mCustomizeId;
    private OnlineCustomizeData[] mCustomizeDataArray;

    private IRecordset mRecord;

    public RoleLoginResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        mSuccess = buffer.ReadBool();
        if(!mSuccess) {
            return;
        }
        mDataValid = true;
        mChannelId = buffer.ReadInt();
        mIsRegist = buffer.ReadBool();
        // The user type byte decides below whether save fields follow in the stream.
        mUserType = (EUserType) buffer.ReadByte();
        mNeedResetFriendTime = buffer.ReadBool();
        mFirstBossChallenge = buffer.ReadBool();
        mEnableMutantMode = buffer.ReadBool();
        mName = buffer.ReadString();
        mExp = buffer.ReadInt();
        mPrestige = buffer.ReadByte();
        mCustomizeSize = buffer.ReadByte();
        mPvpSkillGridSize = buffer.ReadByte();
        mCustomizeId = buffer.ReadByte();
        mCustomizeDataArray = new OnlineCustomizeData[mCustomizeSize];
        for(int i = 0; i < mCustomizeSize; ++i) {
    		mCustomizeDataArray[i] = new OnlineCustomizeData();
            OnlineCustomizeRec100 onlineCustomizeRec = new OnlineCustomizeRec100(mCustomizeDataArray[i]);
            onlineCustomizeRec.ReadData(buffer);
		}

        // Only normal and guest users carry the save count, the download and upload flags and
        // optional saved data. For other types these fields keep their defaults (0 and false) and
        // mRecord stays null.
        if(mUserType == EUserType.NORMAL || mUserType == EUserType.GUEST) {
            mSaveNum = buffer.ReadInt();
            mSendDownloadData = buffer.ReadBool();
            mCanUploadData = buffer.ReadBool();
            UserState user = GameApp.GetInstance().GetUserState();
            if(mSendDownloadData) {
            	// The version string sent by the server picks the record format through
            	// RecordFactory and is also kept on the user state.
            	string readVersion = buffer.ReadString();
            	user.readVersion = readVersion;
                mRecord = RecordFactory.CreateRecord(readVersion, user);
                try {
                    mRecord.LoadBytesBuffer(buffer);
                }
                catch(Exception exception) {
                    Debug.Log(exception.StackTrace);
                    Debug.Log("Invalid binary data!!! ");
                    mDataValid = false;
                }
            }
        }
    }

    public override void ProcessLogic() {
        if(!mSuccess) {
            GameApp.GetInstance().DestoryNetWork();
            UIMsgBox.instance.CloseMessage();
            if(MainMenuScript.mInstance != null) {
                MainMenuScript.mInstance.LogicServerFailed();
            }
            else if(MainMenu2DScript.mInstance != null) {
                MainMenu2DScript.mInstance.LogicServerFailed();
            }
            return;
        }
        if(!mDataValid) {
            GameApp.GetInstance().DestoryNetWork();
            UIMsgBox.instance.CloseMessage();
            if(MainMenuScript.mInstance != null) {
                MainMenuScript.mInstance.LogicSavaDataInvalid();
            }
            else if(MainMenu2DScript.mInstance != null) {
                MainMenu2DScript.mInstance.LogicSavaDataInvalid();
            }
            return;
        }
        TimeManager.GetInstance().LastSynTime = Time.time;
        Lobby.GetInstance().SetChannelID(mChannelId);
        
        Lobby.GetInstance().FirstBossChallenge = mFirstBossChallenge;
        Lobby.GetInstance().EnableMutantMode = mEnableMutantMode;

        // Builds a new online player from the decoded experience, prestige and copied loadouts
        // before it is set on the user state.
        OnlinePlayer player = new OnlinePlayer();
        player.SetExp(mExp);
        player.SetPrestige(mPrestige);
        OnlineCustomizeData[] dataArray = new OnlineCustomizeData[mCustomizeDataArray.Length];
        for(int i = 0; i < dataArray.Length; ++i) {
        	dataArray[i] = new OnlineCustomizeData(mCustomizeDataArray[i]);
		}
		player.SetOnlineCustomizeArray(dataArray);
        
		GameApp.GetInstance().GetUserState().SetOnlinePlayer(player);

        if(MainMenuScript.mInstance != null) {
            MainMenuScript.mInstance.bIsRegist = mIsRegist;
            MainMenuScript.mInstance.bNeedResetFriendTime = mNeedResetFriendTime;
    
            // mRecord is non-null only when saved data was sent, so the server record is applied
            // under the same conditions under which it was read.
            if(mUserType == EUserType.NORMAL || mUserType == EUserType.GUEST) {
                if(mSendDownloadData) {
                    MainMenuScript.mInstance.SetRecordFromServer(mRecord);
                }
            }
            
            MainMenuScript.mInstance.CorrectLogin();
            MainMenuScript.mInstance.UploadDataLogic();
        }
        else if(MainMenu2DScript.mInstance != null) {
            MainMenu2DScript.mInstance.bIsRegist = mIsRegist;
            MainMenu2DScript.mInstance.bNeedResetFriendTime = mNeedResetFriendTime;
            // Unlike the other menu, this one also receives the download and upload flags.
            MainMenu2DScript.mInstance.bSendDownloadData = mSendDownloadData;
            MainMenu2DScript.mInstance.bCanUploadData = mCanUploadData;
    
            if(mUserType == EUserType.NORMAL || mUserType == EUserType.GUEST) {
                if(mSendDownloadData) {
                    MainMenu2DScript.mInstance.SetRecordFromServer(mRecord);
                }
            }
            
            MainMenu2DScript.mInstance.CorrectLogin();
            MainMenu2DScript.mInstance.UploadDataLogic();
        }
        else if(LobbyScript.mInstance != null) {
            // From the lobby, only completion of registration is signalled, and no server record
            // is applied.
            LobbyScript.mInstance.OnRegistComplete();
        }
        
    }

    public override void ProcessRobotLogic(UIRobot robot) {
        if(UIRobot.sShowLog) {
            Debug.Log("RoleLoginRespose::ProcessRobotLogic");
        }
        // Robot clients take only the channel ID; no menus or save data are touched.
        robot.lobby.SetChannelID(mChannelId);
    }

}
