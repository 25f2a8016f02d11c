/*
 * Once Init runs, the owner's client checks every second, starting at once, which enemy remote
 * players in playing state stand within radius of the area. It then sends one PlayerBuffRequest
 * for SkillId naming them. Clients whose local player is not the owner send nothing. The request
 * is sent even when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlowAreaScript : MonoBehaviour
{
	public Player owner;
	public int SkillId;
	public float radius;
	
	public void Init()
	{
		// Repeats until CancelInvoke is called or the object is destroyed.
		InvokeRepeating("SendSlowRequest", 0.0f, 1f);
	}
	
	private void SendSlowRequest()
	{
		if (GameApp.GetInstance().GetGameWorld() == null)
			return;
		Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if(owner == localPlayer)
		{
			List<int> playerIds = new List<int>();
			List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
			foreach(RemotePlayer remotePlayer in remotePlayers)
			{
				if(remotePlayer != null && remotePlayer.InPlayingState())
				{
					if(!remotePlayer.IsSameTeam(localPlayer))
					{
						// Distance is measured in full 3D from the area's position, so height
						// difference counts.
						if(Vector3.Distance(transform.position, remotePlayer.GetPosition()) < radius)
						{
							playerIds.Add(remotePlayer.GetChannelID());
						}
					}
				}
			}
			
			PlayerBuffRequest request = new PlayerBuffRequest(playerIds, SkillId);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		}
	}
}
