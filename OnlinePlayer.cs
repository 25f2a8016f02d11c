/*
 * Holds a player's online experience, prestige byte and loadout customize array; AddExp raises
 * experience but caps it against the user state's rank list.
 */
using UnityEngine;

public class OnlinePlayer
{
	protected int				mExp;
	protected byte				mPrestige;			//Player Prestige or Player title
	protected OnlineCustomizeData[] mCustomizeDataArray;
	
	public OnlinePlayer()
	{
	}
	
	public int GetExp()
	{
		return mExp;
	}

	public void SetExp( int exp )
	{
		mExp = exp;
	}

    public void AddExp(int value)
    {
        mExp += value;
        UserState userState = GameApp.GetInstance().GetUserState();
        var rankList = userState.GetRankList();
        // Caps at the exp of the rank list's last entry: with a cap of 50000 and mExp at 49950,
        // adding 100 leaves 50000.
        mExp = Mathf.Min(mExp, rankList[rankList.Count - 1].exp);
    }
	
	public byte GetPrestige()
	{
		return mPrestige;
	}

    public void SetPrestige(byte prestige)
    {
        mPrestige = prestige;
    }
	
	public int GetOnlineCustomizeSize()
	{
		return mCustomizeDataArray.Length;
	}
	
    public OnlineCustomizeData GetOnlineCustomizeById( int id )
	{
		// Ids at or beyond the array length return null, and the array must have been set
		// beforehand.
		if ( id < mCustomizeDataArray.Length )
		{
			return mCustomizeDataArray[id];
		}
		
		return null;
	}

    public void SetOnlineCustomizeArray(OnlineCustomizeData[] customizeDataArray)
    {
        mCustomizeDataArray = customizeDataArray;
    }
	
	public void SetOnlineCustomizeArray( int id, OnlineCustomizeData data )
	{
        mCustomizeDataArray[id] = new OnlineCustomizeData(data);
	}
}
