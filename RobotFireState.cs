/*
 * Firing state that drives the robot's weapon each tick. Start rolls a 1.5 to 6 second
 * AttackDuration for XIAOHUOBAN robots and opens the weapon's attack state, which End closes;
 * SetState calls these two around each stay. Update copies the weapon's fire status into input,
 * aims at a live target, turns the body, plays movement sounds and advances the weapon's loop,
 * effects, attack state and fire animation.
 */
using UnityEngine;

public class RobotFireState : GameUnitState
{
    public RobotFireState()
    {
    }

    public override void Start(GameUnit gameUnit)
    {
        Robot robot = (Robot)gameUnit;
        if (robot.GetRobotType() == ERobotType.XIAOHUOBAN)
        {
            robot.AttackDuration = Random.Range(Robot.ATTACK_DURATION.x,Robot.ATTACK_DURATION.y);
        }
        if (robot.GetWeapon() != null)
        {
            robot.GetWeapon().StartAttackState();
        }
    }
    public override void Update(GameUnit gameUnit)
    {
        Robot robot = gameUnit as Robot;
        InputController controller = robot.inputController;
        GameUnit target = robot.GetTarget();
        Weapon weapon = robot.GetWeapon();
        if (weapon == null) return;
        // Both the raw and the inputInfo fire flags are set from the weapon's own fire status.
        controller.inputInfo.fire = controller.fire = weapon.GetInputFireStatus();
        // AimDirection is refreshed only while the target is alive; otherwise the robot keeps
        // facing the last aim.
        if (target != null && target.InPlayingState())
        {
            Vector3 offset = target.GetPosition() - robot.GetPosition();
            if (weapon.GetWeaponType() == WeaponType.RPG
                || weapon.GetWeaponType() == WeaponType.TrackingRPG
                || weapon.GetWeaponType() == WeaponType.TwinRPG
                || weapon.GetWeaponType() == WeaponType.SplitRPG)
            {
                // Rocket-type weapons aim half a unit lower: a target 10 units ahead at the same
                // height gives an offset of (0, -0.5, 10), tilting the aim slightly down.
                offset += new Vector3(0, -0.5f, 0);
            }
            robot.AimDirection = UnityEngine.Vector3.Normalize(offset);
        }


        Vector3 aim = robot.AimDirection;
        // Flattening the aim keeps the body upright, since LookAt then turns only around the
        // vertical axis.
        aim.y = 0;
        robot.GetTransform().LookAt(robot.GetPosition() + aim);
		// A positive FLY skill swaps footsteps for hover sounds, and each hover branch stops the
		// other hover sound.
		bool useFly = robot.GetSkills().GetSkill(SkillsType.FLY) > 0;
        if (robot.IsLocal())
        {
            if (controller.inputInfo.IsMoving())
            {
                if (useFly)
                {
                    AudioManager.GetInstance().StopSound("float_idle");
                    AudioManager.GetInstance().PlaySoundSingleAt("_Old/_Audio/float_move", robot.GetTransform().position);
                }
                else
                {
                    AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.PLAYER_FOOTSTEP, robot.GetObject(), robot.GetTransform());
                }
            }
            else
            {
                if (useFly)
                {
                    AudioManager.GetInstance().StopSound("float_move");
                    AudioManager.GetInstance().PlaySoundSingleAt("_Old/_Audio/float_idle", robot.GetTransform().position);
                }
                else
                {
                    AudioManager.GetInstance().StopSound(AudioName.PLAYER_FOOTSTEP, robot.GetObject());
                }
            }
        }
        robot.GetWeapon().PlaySound();
        robot.GetWeapon().Loop(Time.deltaTime);
        robot.GetWeapon().AutoDestructEffect();
        robot.GetWeapon().UpdateAttackState(Time.deltaTime);
        robot.GetWeapon().PlayFireAnim();
    }
    public override void End(GameUnit gameUnit)
    {
        Robot svrobot = (Robot)gameUnit;
        if (svrobot.GetWeapon() != null)
        {
            svrobot.GetWeapon().EndAttackState();
        }
    }
}
