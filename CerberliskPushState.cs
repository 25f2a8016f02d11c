/*
 * Runs the Cerberlisk's wind push: Start faces the target and shows the pre-wind effect. While the
 * animation time lies inside PUSH_TIME, the effect swaps to the breathe-out effect with a looping
 * sound, and a local player inside a cone in front of the Cerberlisk is moved away from its left
 * head each frame. End hides both effects and stops the loop however the state is left.
 */
using UnityEngine;

public class CerberliskPushState : EnemyState
{
	public CerberliskPushState()
	{
	}

	public override void Start(Enemy enemy)
	{
		enemy.LookAtTargetHorizontal();
		enemy.PlayAnimation("push", WrapMode.ClampForever);
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.mSkill.PreWindVfx.SetActive(true);
		cerberlisk.mSkill.BreatheOutVfx.SetActive(false);
		cerberlisk.PlaySound(AudioName.CERBERLISK_PRE_WIND);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		if (enemy.CurrentAnimTime >= CerberliskParameter.PUSH_TIME.x && enemy.CurrentAnimTime <= CerberliskParameter.PUSH_TIME.y)
		{
			if (cerberlisk.mSkill.PreWindVfx.activeSelf)
			{
				cerberlisk.mSkill.PreWindVfx.SetActive(false);
			}
			if (!cerberlisk.mSkill.BreatheOutVfx.activeSelf)
			{
				cerberlisk.mSkill.BreatheOutVfx.SetActive(true);
				cerberlisk.PlaySoundLoop(AudioName.CERBERLISK_PUSH);
			}
			Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			// In local space z is the distance straight ahead and x the sideways offset, which is
			// what the cone test below needs.
			Vector3 playerOffset = enemy.GetTransform().InverseTransformDirection(localPlayer.GetPosition() - enemy.GetPosition());
			float sqrMagnitude = playerOffset.sqrMagnitude;
			// The player must be within PUSH_RADIUS_SQR, ahead (z > 0, checked before the division
			// so z is never zero there) and within half of PUSH_ANGLE of forward; e.g. an angle of
			// 90 needs |x/z| under tan 45° = 1.
			if (sqrMagnitude <= CerberliskParameter.PUSH_RADIUS_SQR && playerOffset.z > 0f && Mathf.Abs(playerOffset.x / playerOffset.z) < Mathf.Tan(0.017453292f * CerberliskParameter.PUSH_ANGLE / 2f))
			{
				Vector3 pushDirection = localPlayer.GetPosition() - cerberlisk.mSkill.LeftHeadTransform.position;
				pushDirection.y = 0f;
				localPlayer.MoveDelta(pushDirection.normalized * Time.deltaTime * cerberlisk.GetPushSpeed());
			}
		}
	}

	public override void End(Enemy enemy)
	{
		Cerberlisk cerberlisk = enemy as Cerberlisk;
		cerberlisk.mSkill.PreWindVfx.SetActive(false);
		cerberlisk.mSkill.BreatheOutVfx.SetActive(false);
		cerberlisk.StopSound(AudioName.CERBERLISK_PUSH);
	}
}
