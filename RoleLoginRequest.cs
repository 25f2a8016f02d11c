/*
 * Builds the login packet. It combines the account details passed in with the save number, save
 * identity, last seen announcement id and language, all read from global state at construction.
 */
using UnityEngine;

//Request when the system change to online state
public class RoleLoginRequest : Request
{
    protected string userName;
    protected int userID;
    protected string date;
    protected byte userType;
    protected bool isRegist;
    protected int saveNum;
    protected string saveIdentity;
	protected int lastAnnouncementId;
    protected byte language;

    public RoleLoginRequest(string userName, int userID, string date, byte userType, bool isRegist)
        : base()
    {
        requestID = (short)OnlinePacketID.C_PLAYER_LOGIN;
        this.userName = userName;
        this.date = date;
        this.userID = userID;
        this.userType = userType;
        this.isRegist = isRegist;
        // Save data is captured here rather than in GetBody, so the packet reflects the state at
        // construction time.
        this.saveNum = GameApp.GetInstance().GetUserState().GetSaveNum();
        this.saveIdentity = GameApp.GetInstance().GetUserState().GetSaveIdentity();
        if (saveIdentity == null)
        {
            // A missing save identity is sent as an empty string, so AddString always receives a
            // value.
            saveIdentity = string.Empty;
        }
		lastAnnouncementId = GameApp.GetInstance().GetUserState().lastAnnouncementId;
		
		// The current language enum is narrowed to a byte for the last field.
		language = (byte)LocalizationManager.GetInstance().currentLanguage;
    }

    //Body( int ) 															- user id
    //Body( string ) 														- user name
    //Body( string ) 														- data time
    //Body( byte ) 															- user type 0:QQ 1:taptap
    //Body( bool ) 															- is the user the first time to login in the game
    //Body( int ) 															- save index
    //Body( string ) 														- UUID
    //Body( int ) 															- last announcement id
    //Body( byte ) 															- language
    public override BytesBuffer GetBody()
    {
        // No capacity is given because the strings vary in length. The fields must stay in the
        // order listed above.
        BytesBuffer buffer = new BytesBuffer();
        buffer.AddInt(userID);
        buffer.AddString(userName);
        buffer.AddString(date);
        buffer.AddByte(userType);
        buffer.AddBool(isRegist);
        buffer.AddInt(saveNum);
        buffer.AddString(saveIdentity);
		buffer.AddInt(lastAnnouncementId);
		
		buffer.AddByte(language);
        return buffer;
    }
}
