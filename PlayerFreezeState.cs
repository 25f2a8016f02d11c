/*
 * Holds the player still. Start stops firing and the weapon's sound. On each frame NextState plays
 * the floating idle animations and sound if the player has the FLY skill, or the standing idle
 * otherwise. It also clears the local player's camera rotation input.
 */
using UnityEngine;

public class PlayerFreezeState : PlayerState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.GetWeapon().StopFire();

        player.GetWeapon().StopSound();
    }

    public override void NextState(Player player, float deltaTime)
    {
        bool hasSkillFly = player.GetSkills().GetSkill(SkillsType.FLY) > 0;

        if (hasSkillFly)
        {
            player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);

            player.PlayAnimation(AnimationString.Fly + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);

            AudioManager.GetInstance().StopSound("float_move");
            AudioManager.GetInstance().PlaySoundSingleAt("_Old/_Audio/float_idle", player.GetTransform().position);
        }
        else
        {
            player.PlayAnimationAllLayers(AnimationString.Stand + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
            AudioManager.GetInstance().StopSound(AudioName.PLAYER_FOOTSTEP, player.GetObject());        
        }

        if (player.IsLocal())
        {
            InputController inputHandler = player.inputController;
            // Reset on every frame so camera input cannot turn the view while the player is
            // frozen.
            inputHandler.CameraRotation = new Vector2();
        }
    }
}
