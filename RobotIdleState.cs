/*
 * Idle state for a robot. Start rolls an attack-idle duration for XIAOHUOBAN robots. Each frame
 * Update silences the weapon and picks a run or idle animation and sound. The choice depends on
 * whether the input says the robot is moving and whether it has the FLY skill. Flying plays fly
 * clips with float sounds, and standing plays stand clips on all layers with footsteps.
 */
using UnityEngine;

public class RobotIdleState : GameUnitState
{
	public override void Start (GameUnit gameUnit) 
	{
        Robot robot = (Robot)gameUnit;

        if(robot.GetRobotType() == ERobotType.XIAOHUOBAN)
        {
            // Random.Range on floats returns a value between the x and y of ATTACK_IDLE_DURATION,
            // so each entry into idle picks a fresh wait.
            robot.AttackIdleDuration = Random.Range(Robot.ATTACK_IDLE_DURATION.x, Robot.ATTACK_IDLE_DURATION.y);
        }
        if (robot.GetWeapon() != null)
        {
            robot.GetWeapon().StartIdleState();
        }
	}
	
	public override void Update (GameUnit gameUnit)
	{
		Robot robot = gameUnit as Robot;
		
		InputController input = robot.inputController;


        if (robot.GetWeapon() == null)
        {
            return;
        }

        // This runs every frame while idle, so firing, effects and weapon sound are turned off
        // again even if something else restarts them.
        robot.GetWeapon().StopFire();
        robot.GetWeapon().AutoDestructEffect();

        robot.GetWeapon().StopSound();
        robot.GetWeapon().PlayIdleAnim();

        // Any FLY skill level above zero counts as flying.
        bool isFly = robot.GetSkills().GetSkill(SkillsType.FLY) > 0;
		if (input.inputInfo.IsMoving())
        {
            if (isFly)
            {
                robot.PlayAnimation(AnimationString.GetFlyAniString(input.inputInfo.dir), WrapMode.Loop);
                robot.PlayAnimation(AnimationString.Fly + "_" + robot.GetWeaponAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                // The two float sounds swap: moving stops the idle loop and plays the move sound,
                // and the idle branch below does the reverse.
                AudioManager.GetInstance().StopSound("float_idle");
                AudioManager.GetInstance().PlaySoundSingleAt("_Old/_Audio/float_move", robot.GetTransform().position);
            }
            else
            {
                robot.PlayAnimationAllLayers(AnimationString.Stand + "_" + robot.GetWeaponAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.PLAYER_FOOTSTEP, robot.GetObject(), robot.GetTransform());
            }
		}
        else
        {
            if (isFly)
            {
                robot.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);

                robot.PlayAnimation(AnimationString.Fly + "_" + robot.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                AudioManager.GetInstance().StopSound("float_move");
                AudioManager.GetInstance().PlaySoundSingleAt("_Old/_Audio/float_idle", robot.GetTransform().position);
            }
            else
            {
                robot.PlayAnimationAllLayers(AnimationString.Stand + "_" + robot.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                AudioManager.GetInstance().StopSound(AudioName.PLAYER_FOOTSTEP, robot.GetObject());
            }
        }
	}
	
	public override void End (GameUnit gameUnit)
	{
		
	}
}
