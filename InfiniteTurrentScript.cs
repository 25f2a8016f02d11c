/*
 * Each frame, this spawns a vehicle of the set Type for the local player when they stand within
 * Radius, are on foot, and VehicleCD has passed. It shows effectObject only while that cooldown is
 * over. The isOnVehicle flag blocks repeat spawns until mVehicle clears, and that restarts the
 * cooldown.
 */
using UnityEngine;

public class InfiniteTurrentScript : MonoBehaviour {
    public EVehicleType Type = EVehicleType.NA;
    public float Radius;
    public float VehicleCD;
    public GameObject effectObject;

    private Player mPlayer;

    /// <summary>
    /// Starting at MinValue lets the cooldown check pass from the first frame.
    /// </summary>
    private float playerGetOffTime = float.MinValue;
    private bool isOnVehicle;

    void Start() {
        // With a Radius of 10, the marker scale becomes 2.
        transform.FindChild("M1_Target").localScale = Vector3.one * Radius / 5f;
    }
	
	void Update () {
        if (GameApp.GetInstance().GetGameWorld() == null) {
            return;
        }
        mPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

        var cdOver = Time.time - playerGetOffTime >= VehicleCD;

        if(cdOver && !effectObject.activeSelf) {
            effectObject.SetActive(true);
        }else if(!cdOver && effectObject.activeSelf) {
            effectObject.SetActive(false);
        }

        // 在范围内，且角色没有骑载具
        if (Vector3.Distance(mPlayer.GetPosition(), transform.position) < Radius && !mPlayer.IsInVehicleState()) {
            if (cdOver && !isOnVehicle) {
                isOnVehicle = true;
                GameApp.GetInstance().GetGameWorld().SpawnVehicle(mPlayer, Type);
            }
        }

        // The player has left the vehicle, so recording the time starts VehicleCD.
        if(isOnVehicle && mPlayer.mVehicle == null) {
            isOnVehicle = false;
            playerGetOffTime = Time.time;
        }
    }
}
