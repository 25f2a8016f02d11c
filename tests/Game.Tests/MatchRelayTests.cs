using UnityEngine;
using Xunit;

// A match's master sending the match clock, as a client of the room would; the server relays it to the others as SendVSTimeResponse.
public class MatchClockRequest : Request
{
    int mHundredths;

    public MatchClockRequest(int hundredths)
    {
        requestID = OnlinePacketID.S_SEND_VS_TIME;
        mHundredths = hundredths;
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = new BytesBuffer(4);
        buffer.AddInt(mHundredths);
        return buffer;
    }
}

public class MatchRelayTests
{
    [Fact]
    public void ARelayedInMatchPacketReachesTheOtherPlayerAsItsResponse()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice = GameServerLogin.Online(port, 1, "Alice");
        int aliceChannel = Lobby.GetInstance().GetChannelID();
        alice.SendRequest(new CreateRoomRequest((byte)Mode.VS_FFA, 1, 1, 10, EDifficultMode.NORMAL));
        GameServerLink.Pump(alice, () => GameServerLink.Seated(aliceChannel));
        short roomID = Lobby.GetInstance().GetCurrentRoomID();
        NetworkManager bob = GameServerLogin.Online(port, 2, "Bob");
        int bobChannel = Lobby.GetInstance().GetChannelID();
        bob.SendRequest(new JoinRoomRequest(roomID, 0, 0));
        GameServerLink.Pump(bob, () => GameServerLink.Seated(bobChannel));
        VSClock clock = Lobby.GetInstance().GetVSClock();
        clock.SetCurrentTime(0f);

        alice.SendRequest(new MatchClockRequest(1234));
        GameServerLink.Pump(bob, () => clock.GetCurrentTime() > 0f);

        Assert.Equal(12.34f, clock.GetCurrentTime(), 3);
        alice.CloseConnection();
        bob.CloseConnection();
        GameServer.Stop();
    }
}
