/*
 * Init marks the skill active, caches the local player and zeroes its absorbed damage. OnInactive
 * then turns the damage absorbed since then into a shield, so Init must run before OnInactive.
 */
using UnityEngine;

public class PlayerSkillBorrowedTime : PlayerSpecialSkill
{
    public static bool isActive = false;
    private Player player;
    
    public void Init()
    {
        isActive = true;
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        player.ResetAbsorbDamage();
    }
    
    public override void OnInactive()
    {
        player.AddShield(player.GetAbsorbDamage(), 0f);
        isActive = false;
    }
}
