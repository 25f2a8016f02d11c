/*
 * Default state of a boss player. It moves the local player from input and keeps the run or idle
 * clip, and the looping move sound, in step with whether input says the unit is moving. It
 * switches to the jump state when the Jump button is released. Only the local player moves and
 * reads the Jump button; the animation and sound logic runs for every instance from its
 * inputController.
 */
using UnityEngine;

internal class PlayerBossIdleState : PlayerBossState
{
    public PlayerBossIdleState()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        InputController input = player.inputController;
        // Start picks the clip from the current input, so the animation already matches before the
        // first Update.
        if (input.inputInfo.IsMoving())
        {
            player.PlayAnimation(AnimationString.ENEMY_RUN, WrapMode.Loop);
        }
        else if (player.mBossType == EnemyType.SLASHER)
        {
            player.PlayAnimation(AnimationString.SLASHER_WEAPON_IDLE, WrapMode.Loop);
        }
        else
        {
            player.PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
        }
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        InputController input = player.inputController;

        if (player.IsLocal())
        {
            // Speed is the per-boss base speed indexed by BossIndex plus the SPEED_BOOTH skill
            // value, added rather than multiplied; for example, a base of 15 plus a skill value of
            // 3 gives 18.
            player.SimpleMove(input.inputInfo.moveDirection
              * (PlayerBossParameter.BossMoveSpeed[player.BossIndex] + player.GetSkills().GetSkill(SkillsType.SPEED_BOOTH)));
        }

        if (input.inputInfo.IsMoving())
        {
            player.PlayAnimation(AnimationString.ENEMY_RUN, WrapMode.Loop);
            // The current boss skill's move sound plays as a single loop while moving, and it is
            // stopped both when input stops and in End.
            AudioManager.GetInstance().PlaySoundSingleLoop(player.CurrentBossSkill.MoveAudioName, player.GetObject(), player.GetTransform());
        }
        else
        {
            AudioManager.GetInstance().StopSound(player.CurrentBossSkill.MoveAudioName);
            if (player.mBossType == EnemyType.SLASHER)
            {
                player.PlayAnimation(AnimationString.SLASHER_WEAPON_IDLE, WrapMode.Loop);
            }
            else
            {
                player.PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
            }
        }

        if (player.IsLocal() && Input.GetButtonUp("Jump"))
        {
            // The state switches locally first; in boss-versus-player mode the new state is then
            // sent so other copies follow.
            player.SetState(Player.BOSS_JUMP_STATE);
            if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
            {
                PlayerBossStateRequest req = new PlayerBossStateRequest(Player.BOSS_JUMP_STATE);
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }
        }
    }

    public override void End(GameUnit gameUnit)
    {
        base.End(gameUnit);
        Player player = (Player)gameUnit;
        // Stopping the loop here keeps the move sound from outliving the idle state when it is
        // left mid-run.
        AudioManager.GetInstance().StopSound(player.CurrentBossSkill.MoveAudioName);
    }
}
