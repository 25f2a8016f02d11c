/*
 * Flashes the local player's screen with an opacity sent as a percentage byte, so 50 becomes 0.5
 * and values over 100 give more than 1.
 */
using UnityEngine;

class PlayerFlashedResponse : Response
{

    private float alpha;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        alpha = buffer.ReadByte() / 100.0f;
    }

    public override void ProcessLogic()
    {
        if (GameApp.GetInstance().GetGameWorld() == null)
        {
            return;
        }
        Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        // Skipped when there is no local player or it is not in its playing state.
        if (player == null || !player.InPlayingState())
        {
            return;
        }
        Camera.main.gameObject.GetComponentInChildren<ScreenFlashScript>().Flash(alpha);
    }

}
