/*
 * A double pistol that builds up charge as it fires. Each Attack adds CHARGE_PER_SHOT up to
 * MAX_CHARGE, so an empty gun is full after 20 shots. Values from the server set or clear the
 * charge.
 */
using UnityEngine;

public class ChargeDoublePistol : DoublePistol
{
	public const float MAX_CHARGE = 100.0f;
	public const float CHARGE_PER_SHOT = 5.0f;

	protected float mCharge;
	protected bool mIsPower;

	public override WeaponType GetWeaponType()
	{
		return WeaponType.ChargeDoublePistol;
	}

	public float GetCharge()
	{
		return mCharge;
	}

	public bool isAttacking()
	{
		return player != null && player.isAttacking();
	}

	public void setInfo(byte charge, bool isPower)
	{
		// A server byte can be up to 255, so it is clamped to the 100 maximum.
		mCharge = Mathf.Min(charge, MAX_CHARGE);
		mIsPower = isPower;
	}

	public override void Attack(float deltaTime)
	{
		base.Attack(deltaTime);
		mCharge = Mathf.Min(mCharge + CHARGE_PER_SHOT, MAX_CHARGE);
	}

	public void PlayVfxFromServer(byte type, bool isLeft, int beginID, int targetID)
	{
		// Picks the left or right muzzle for the sound and the spark. Playing the charged effect
		// empties the charge and clears the power flag.
		Transform fire = isLeft ? gunfireL : gunfire;
		AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_06_ChargeDoublePistol, fire.position);
		GameObject spark = isLeft ? gunfireObjL : gunfireObj;
		if (spark != null)
		{
			spark.SetActive(true);
		}
		mCharge = 0;
		mIsPower = false;
	}
}
