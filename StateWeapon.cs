/*
 * Shows the local player's equipped weapon, lets the player cycle through the battle weapons by
 * tap or joystick, and drives a charge bar for railguns. Refresh loads the weapon list from the
 * user state, finds the equipped weapon in it and equips it through its bag index. Update fetches
 * a late-spawning player and animates the charge bar every frame. OnPress and
 * ChangeWeaponByJoystick both step the shared index, and ChangeWeapon updates the sprite, sound
 * and bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateWeapon : MonoBehaviour {
	public UISprite m_Weapon;
	public UISprite m_Background;
	public GameObject ChargeBarObject;
	public UISprite ChargeBarSprite;
	public UISprite ChargeHighlight;
	public Transform InitHighlightPos;
	public UISprite FullChargeEffect;
	public GameObject ChangeWeaponIcon;
	
	private Player player;
	private UserState userState;
	private int mCurrentIndex = 0;
	private List<Weapon> mBagWeaponList = new List<Weapon>();
	/// <summary>
	/// The distance the highlight moves across the bar. At zero charge the highlight sits this far
	/// left of InitHighlightPos.
	/// </summary>
	private int mChargeBarMaxWidth = 118;
	
	void Awake ()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		// A boss player returns here, so the list, the index and the icon keep their earlier
		// values.
		if (player != null && player.IsBoss)
		{
			return;
		}
		userState = GameApp.GetInstance().GetUserState();
		mBagWeaponList = userState.GetBattleWeapons();
		
		//check ChangeWeaponIcon show or not
		if (mBagWeaponList.Count > 1)
		{
			ChangeWeaponIcon.SetActive(true);
		}
		else
		{
			ChangeWeaponIcon.SetActive(false);
		}
		
		// If the equipped weapon is not in the list, the index stays on the first entry.
		mCurrentIndex = 0;
		if (player != null) {
			for(int i=0;i<mBagWeaponList.Count;i++)
			{
				if (mBagWeaponList[i] == player.GetWeapon())
				{
					mCurrentIndex = i;
					break;
				}
			}
			m_Weapon.spriteName = "weapons_" + mBagWeaponList[mCurrentIndex].GunID.ToString();
			player.ChangeWeaponInBag(userState.GetWeaponBagIndex(mBagWeaponList[mCurrentIndex]));
			
			if (player.GetWeapon().GetWeaponType() == WeaponType.RailGun)
			{
				ChargeBarObject.SetActive(true);
			}
			else
			{
				ChargeBarObject.SetActive(false);
			}
		}
	}
	
	
	void Update () {
		// The player may not exist yet at Awake. Each frame retries until found, then syncs only
		// the index and sprite without equipping.
		if (player == null) {
			player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			if(player != null) {
				for(int i=0;i<mBagWeaponList.Count;i++)
				{
					if (mBagWeaponList[i] == player.GetWeapon())
					{
						mCurrentIndex = i;
						break;
					}
				}
				m_Weapon.spriteName = "weapons_" + mBagWeaponList[mCurrentIndex].GunID.ToString();
			}
		}
		
		if (player != null && player.GetWeapon().GetWeaponType() == WeaponType.RailGun)
		{
			RailGun railgun = player.GetWeapon() as RailGun;
			float percentage = railgun.GetEnergyPercentage();
			
			ChargeBarSprite.fillAmount = percentage;
			// For example, a charge of 0.25 gives an x of init.x minus 0.75 times 118, which is
			// init.x minus 88.5. At full charge the highlight reaches init.x.
			ChargeHighlight.transform.localPosition = new Vector3(InitHighlightPos.localPosition.x - (1.0f - percentage) * mChargeBarMaxWidth, 0, 0);
			
			if (percentage >= 1.0f)
			{
				FullChargeEffect.gameObject.SetActive(true);
			}
			else
			{
				if (FullChargeEffect.gameObject.activeSelf)
				{
					FullChargeEffect.gameObject.SetActive(false);
				}
			}
			
			// At empty and at full charge the highlight is hidden. At full charge,
			// FullChargeEffect shows instead.
			if (percentage <= 0.0f || percentage >= 1.0f)
			{
				ChargeHighlight.gameObject.SetActive(false);
			}
			else
			{
				if (!ChargeHighlight.gameObject.activeSelf)
				{
					ChargeHighlight.gameObject.SetActive(true);
				}
			}
		}
	}
	
	void OnPress(bool pressed)
	{
		if (pressed) {
			if (player != null && !player.IsInVehicleState())
			{
				m_Background.spriteName = "weapon_bk1";
				mCurrentIndex ++;
				// This wraps around. With three weapons, index 2 becomes 3 % 3, which is 0.
				mCurrentIndex %= mBagWeaponList.Count;
				ChangeWeapon();
			}
		} else {
			m_Background.spriteName = "weapon_bk";
		}
	}
	
	public void ChangeWeaponByJoystick()
	{
		if (!player.IsInVehicleState())
		{
			m_Background.spriteName = "weapon_bk1";
			mCurrentIndex ++;
			mCurrentIndex %= mBagWeaponList.Count;
			ChangeWeapon();
			// A joystick switch has no release event, so the pressed background is restored at
			// once.
			m_Background.spriteName = "weapon_bk";
		}
	}
	
	void ChangeWeapon()
	{
		m_Weapon.spriteName = "weapons_" + mBagWeaponList[mCurrentIndex].GunID.ToString();
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_DRAG);
		player.ChangeWeaponInBag(userState.GetWeaponBagIndex(mBagWeaponList[mCurrentIndex]));
		
		if (player.GetWeapon().GetWeaponType() == WeaponType.RailGun)
		{
			ChargeBarObject.SetActive(true);
		}
		else
		{
			ChargeBarObject.SetActive(false);
		}
	}
	
	public void Hide()
	{
		m_Weapon.gameObject.SetActive(false);
		// Disabling the collider stops taps from reaching OnPress while the control is hidden.
		collider.enabled = false;
	}
	
	public void Show()
	{
		m_Weapon.gameObject.SetActive(true);
		collider.enabled = true;
	}
}
