/*
 * Logs in with the stored online email and password plus device details. On success it copies the
 * returned account, server and reward data into the user state, saves, and sends a
 * SwVoidAccountPassRequest that carries on the wrapped request given to the constructor. On a
 * failure code, a timeout or a response error, the wrapped request is told instead. ReadData must
 * read the reply fields in exactly the order the server writes them, because some fields are only
 * present for certain login types.
 */
using UnityEngine;
using System.Security.Cryptography;

public class SwVoidLoginRequest : SwLoginRequest
{
	protected  ELoginType 	mReceiveLoginType;
	protected string mReceiveEmail;
	protected string mReceiveName;
	protected string mReceivePassword;
	protected int   mReceiveUserId;
	protected string mReceiveIp;
	protected int   mReceiveLogicServerPort;
	protected int   mReceiveVoidServerPort;
	protected int   mReceiveFriendServerPort;
	protected string mReceiveDate;
	protected int   mReceiveBonusMithril;
	protected int   mReceiveCompensateMithril;
	protected int   mReceiveBonusGold;
    protected int   mReceiveCompensateGold;
	protected int   mReceiveCompensateExp;
    protected ServerType mReceiveServerType;
    protected bool mIsRegist;

	/// <summary>
	/// The request this login is performed for. It is handed to the follow-up request after
	/// success, or notified on failure.
	/// </summary>
	WWWRequest mRequestToSend;

	public SwVoidLoginRequest( WWWRequest request)
	{
		// OnTimeOut and OnResponseError skip their callback when this is null.
		mRequestToSend = request;
	}
	
	protected override string GetUrl()
	{
		string udid = GameApp.GetInstance().UUID;
		mSign = Hash(udid);

        UserState userState = GameApp.GetInstance().GetUserState();

		return "http://"+LOGIN_SERVER_ADDRESS+"/Sw2/SwAccountLogin?"			   
            + "email=" + ToBase64String(userState.GetOnlineEmail())
            + "&pwd=" + ToBase64String(userState.GetOnlinePassword())
			+ "&udid=" + ToBase64String(udid)
			+ "&ver=" + ToBase64String("124")
			+ "&device=" + ToBase64String(Device)
			+ "&os=" + ToBase64String(OS)
			+ "&platform=" + ToBase64String(((int)Platform).ToString())
            + "&test=" + mSign;
	}
	
	protected override void ReadData (BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// The login type decides which strings come after the gold values. SUCCESS sends one
			// name, SUCCESS_BIND sends email, name and password, and any other type sends no
			// strings before the compensate exp and server type.
			mReceiveLoginType = (ELoginType)bb.ReadByte();
			
            mReceiveUserId = bb.ReadInt();
			mReceiveIp = bb.ReadStringShortLength();
			// The ports arrive as shorts and are widened into int fields.
			mReceiveLogicServerPort = bb.ReadShort();
			mReceiveVoidServerPort = bb.ReadShort();
			mReceiveFriendServerPort = bb.ReadShort();
			mReceiveDate = bb.ReadStringShortLength();
			
			mReceiveBonusMithril = bb.ReadInt();
			mReceiveCompensateMithril = bb.ReadInt();
            mReceiveBonusGold = bb.ReadInt();
            mReceiveCompensateGold = bb.ReadInt();

			if(mReceiveLoginType == ELoginType.SUCCESS)
			{
				mReceiveName = bb.ReadStringShortLength();
			}
			else if(mReceiveLoginType == ELoginType.SUCCESS_BIND)
			{
				mReceiveEmail = bb.ReadStringShortLength();
				mReceiveName = bb.ReadStringShortLength();
				mReceivePassword = bb.ReadStringShortLength();
			}
			
			mReceiveCompensateExp = bb.ReadInt();
			
			mReceiveServerType = (ServerType)bb.ReadByte();
		}
	}
	
	public override void ProcessLogic ()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// Ports and rewards are stored for every successful login type. Only the name-related
			// fields depend on the login type.
			UserState us = GameApp.GetInstance().GetUserState();
			
            us.SetOnlineUserId(mReceiveUserId);
			us.SetServerAddress(mReceiveIp);

			us.SetVoidServerPort(mReceiveVoidServerPort);			
			us.SetFriendServerPort(mReceiveFriendServerPort);

			us.SetBonusMithril(mReceiveBonusMithril);
			us.SetCompensateMithril(mReceiveCompensateMithril);
            us.SetBonusGold(mReceiveBonusGold);
            us.SetCompensateGold(mReceiveCompensateGold);
            
			us.SetCompensateExp(mReceiveCompensateExp);

            // SUCCESS only sets the nickname, while SUCCESS_BIND marks the account registered and
            // overwrites email, nickname and password with the server's values.
            if (mReceiveLoginType == ELoginType.SUCCESS)
			{
				us.SetOnlineNickname(mReceiveName);
			}
			if(mReceiveLoginType == ELoginType.SUCCESS_BIND)
			{
				us.SetOnlineRegisted(true);
				us.SetOnlineEmail(mReceiveEmail);
				us.SetOnlineNickname(mReceiveName);
				us.SetOnlinePassword(mReceivePassword);
			}
			// An anonymous login gets a generated nickname, so user id 1234 becomes Guest1234.
			if(mReceiveLoginType == ELoginType.SUCCESS_ANONYMOUS)
			{
                us.SetGuestRegisted(true);
				
				us.SetOnlineNickname("Guest" + mReceiveUserId);
			}

            // The updated state is saved before the follow-up request is sent.
            GameApp.GetInstance().Save();

            SwVoidAccountPassRequest pcr = new SwVoidAccountPassRequest( mRequestToSend );
            GameApp.GetInstance().GetWWWManager().SendRequest( pcr );
            
		}
        else
        {
            // The wrapped request receives the server's error code.
            mRequestToSend.OnVerifyFail( mReceiveErrorCode );
        }
	}

	public override void OnTimeOut ()
	{
        if (mRequestToSend != null)
        {
		    mRequestToSend.OnTimeOut();
        }
	}

	public override void OnResponseError()
	{
        if (mRequestToSend != null) {
            mRequestToSend.OnVerifyResponseError();
        }
	}
}
