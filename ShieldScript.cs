/*
 * Holds a shield's hit points and drives its sphere's _MMultiplier shader value, which is twice
 * the remaining HP fraction and flashes 5 higher for half a second after each hit. In multiplayer,
 * AbsorbDamage sends the damage as a network request instead of applying it; otherwise OnHitShield
 * subtracts it directly. For the local player in VS mode, StartShield also sends a non-attracting
 * black hole slightly wider than the shield and lasting as long as it.
 */
using UnityEngine;

public class ShieldScript : MonoBehaviour {

	public int shieldCurrentHP;
	public int shieldMaxHP;
	public float shieldRadius;
	
	public SwVoidHeavy ownedSwVoid;
	public Player  ownedPlayer;
	
	public bool shieldInited;
	public bool shieldStarted;
	private float shieldDuringTime;
	private float OnHitStartTime;

	// Update is called once per frame
	void Update () {
		
		
		//被击中闪光
		if(Time.time - OnHitStartTime <= 0.5)
		{
			// For example, 30 of 60 HP gives 1.0, and the flash starts at 6.0 and fades linearly
			// back to 1.0 over 0.5 seconds.
			float currentAlpha = ((float)shieldCurrentHP/(float)shieldMaxHP) * 2;
			SetAlpha(Mathf.Lerp(currentAlpha + 5,currentAlpha,(Time.time - OnHitStartTime) / 0.5f));
			
		}
	}
	
	public void InitShield(int ShieldHP,float ShieldRadius,float duringTime)
	{
	
		shieldMaxHP = ShieldHP;
		shieldRadius = ShieldRadius;
		shieldCurrentHP = shieldMaxHP;
		
		shieldDuringTime = duringTime;
		
		// A zero or negative HP leaves the shield uninitialised and its look unchanged.
		if(ShieldHP >0)
		{
			SetAlpha();
			shieldInited = true;
		}
	}
	
	public void SetShieldHP(int HP,bool isSettingMaxHp)
	{
		if(isSettingMaxHp)
		{
			shieldCurrentHP = HP;
			shieldMaxHP = HP;
			
			shieldInited = true;
			SetAlpha();
		}
		else
		{
			Debug.Log("Absorb damage "+ (shieldCurrentHP - HP));
			shieldCurrentHP = HP;
			// Sets HP without recomputing the base alpha; the hit flash in Update uses the new
			// value.
			OnHitStartTime = Time.time;
		}
	}
	
	public void StartShield()
	{
		shieldStarted = true;
		if(ownedPlayer.IsLocal() && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			BlackHole hole = new BlackHole();
			hole.x = transform.position.x;	
			hole.z = transform.position.z;	
			hole.radius = shieldRadius + 0.8f;	
			hole.speed = 10;	
			hole.owner = ownedPlayer;
			hole.BlackHoleDuringTime = shieldDuringTime;
			hole.isAttract = false;
			             
			BlackholeRequest req = new BlackholeRequest(hole);
			GameApp.GetInstance().GetNetworkManager().SendRequest(req);
		}
	}
	
	public void AbsorbDamage(int damage)
	{
		Debug.Log("Absorb damage "+ damage);
		if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			SwVoidShieldStateRequest req = new SwVoidShieldStateRequest(damage,ownedPlayer.GetChannelID());
			GameApp.GetInstance().GetNetworkManager().SendRequest(req);	
		}
		else
		{
			OnHitShield(damage);
		}
	}
	
	public void PlayerHitShield(DamageProperty dp)
	{
		SwVoidShieldStateRequest req = new SwVoidShieldStateRequest(dp,ownedPlayer.GetChannelID());
		GameApp.GetInstance().GetNetworkManager().SendRequest(req);	
	}
	
	public void OnHitShield(int damage)
	{
		shieldCurrentHP -= damage;
		OnHitStartTime = Time.time;
	}
	
	public void SetAlpha()
	{
		transform.FindChild("VOID_SHIELD_sphere").renderer.material.SetFloat("_MMultiplier", (float)shieldCurrentHP / (float)shieldMaxHP * 2);
	}
	
	public void SetAlpha(float value)
	{
		transform.FindChild("VOID_SHIELD_sphere").renderer.material.SetFloat("_MMultiplier", value);	
	}
	
	public float GetAlpha()
	{
		return transform.FindChild("VOID_SHIELD_sphere").renderer.material.GetFloat("_MMultiplier");	
	}
}
