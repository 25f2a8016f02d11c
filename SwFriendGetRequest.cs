/*
 * Fetches the player's friends and pending friend requests from the friend server. ReadData parses
 * two byte-counted lists, friends first and then requests. ProcessLogic turns each entry into an
 * OnlineFriend, replaces the user state's friend dictionary and request list, and asks the lobby
 * to check friend notifications if it exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwFriendGetRequest : SwFriendRequest
{
	private string mSendLoginTime;
	
	private List<OnlineFriendResponseData> mReceiveFriendList = new List<OnlineFriendResponseData>();
	private List<OnlineFriendResponseData> mReceiveRequestList = new List<OnlineFriendResponseData>();
	
	public SwFriendGetRequest(string loginTime)
	{
		mSendLoginTime = loginTime;
		// mSendUserId is inherited, so it must already hold its value when this body runs; the
		// sign covers the user id followed by the login time.
		mSign = Hash(mSendUserId.ToString() + mSendLoginTime);
	}
	
	protected override string GetUrl()
	{
		// The user id is sent as plain text, while the nickname and login time are Base64-encoded.
		string urlStr = "http://"
			+ mFriendServerAddress + "/Sw2/SwFriendGet"
			+ "?userId=" + mSendUserId
			+ "&userName=" + ToBase64String(GameApp.GetInstance().GetUserState().GetOnlineNickname())
			+ "&loginTime=" + ToBase64String(mSendLoginTime)
			+ "&test=" + mSign;
		
		return urlStr;
	}

	protected override void ReadData (BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			{
				// A new list replaces the old one, so a second read does not append to the earlier
				// results.
				mReceiveFriendList = new List<OnlineFriendResponseData>();
				// The count is a single byte, so each list holds at most 255 entries.
				byte n = bb.ReadByte();
				int i;
				for(i=0; i<n; i++)
				{
					OnlineFriendResponseData _ofrd = new OnlineFriendResponseData();
					_ofrd.ReadData(bb);
					mReceiveFriendList.Add(_ofrd);
				}
			}
			{
				mReceiveRequestList = new List<OnlineFriendResponseData>();
				byte n = bb.ReadByte();
				int i;
				for(i=0; i<n; i++)
				{
					OnlineFriendResponseData _ofrd = new OnlineFriendResponseData();
					// Request entries use ReadRequestData rather than ReadData, so their layout
					// can differ from that of friend entries.
					_ofrd.ReadRequestData(bb);
					mReceiveRequestList.Add(_ofrd);
				}
			}
		}
	}

	public override void ProcessLogic ()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			Dictionary<int, OnlineFriend> _friendDictionary = new Dictionary<int, OnlineFriend>();
			foreach(OnlineFriendResponseData _ofrd in mReceiveFriendList)
			{
				OnlineFriend _f = new OnlineFriend(_ofrd);
				// Dictionary.Add throws on a duplicate user id, so each friend in the reply must
				// have a distinct id.
				_friendDictionary.Add(_f.GetUserId(), _f);
			}
			// The whole dictionary is replaced rather than merged, so friends missing from this
			// reply are dropped.
			GameApp.GetInstance().GetUserState().SetFriendDictionary(_friendDictionary);
			List<OnlineFriend> _rl = new List<OnlineFriend>();
			foreach(OnlineFriendResponseData _rq in mReceiveRequestList)
			{
				OnlineFriend _f = new OnlineFriend(_rq);
				_rl.Add(_f);
			}
			GameApp.GetInstance().GetUserState().SetRequestList(_rl);
			if(LobbyScript.mInstance != null)
				LobbyScript.mInstance.CheckFriendNotify();
		}
	}

}
