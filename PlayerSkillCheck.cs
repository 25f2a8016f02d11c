/*
 * Debugging aid: ticking checkLocalPlayer in the Inspector logs the player's skill info once,
 * since Update clears the flag again.
 */
using UnityEngine;

public class PlayerSkillCheck : MonoBehaviour
{
    public bool checkLocalPlayer = false;

    PlayerSkill playerSkill = null;
    void Start()
    {
        playerSkill = GameApp.GetInstance().GetUserState().playerSkill;
    }

    void Update()
    {
        if (checkLocalPlayer)
        {
            checkLocalPlayer = false;
            Debug.Log(playerSkill.GetInfoString());
        }
    }
}
