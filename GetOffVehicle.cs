/*
 * On click, takes the local player off its current vehicle, or, when it has none but a long-sword
 * rider is nearby, sends a get-on request with that rider's channel ID.
 */
using UnityEngine;

public class GetOffVehicle : MonoBehaviour {

	private LocalPlayer player;
	// Use this for initialization
	void Start () {
		player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		if(player.mVehicle != null) player.mVehicle.GetOff();
		else if(player.GetNeighborLongSwordRider() != null) {
			PlayerGetOnVehicleRequest r = new PlayerGetOnVehicleRequest(player.GetNeighborLongSwordRider().GetChannelID());
			GameApp.GetInstance().GetNetworkManager().SendRequest(r);
		}
	}
} 
