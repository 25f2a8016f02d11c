/*
 * Drives another networked player's avatar on this client. Position samples arrive through
 * UpdateTransform and go to a NetworkTransformInterpolation. Loop advances that interpolation each
 * frame unless the player sits in a cannon. Loop also runs the boss or normal state machine and
 * eases the vertical aim. Init and RefreshAvatar set the entity's name, layer and tag, and may
 * swap to cheaper shaders on weaker devices.
 */
using UnityEngine;

public class RemotePlayer : Player
{
	protected NetworkTransformInterpolation interpolation;
	protected bool hasGotCoopSwVoidMaterialInfo = false;
	protected short coopVoidMaterialCount = 0;
	protected Timer beBossTouchTimer = new Timer(1f);

	public RemotePlayer()
	{
		interpolation = new NetworkTransformInterpolation(this);
		userState = new UserState();
		GameUnitType = EGameUnitType.REMOTE_PLAYER;
	}

	public NetworkTransformInterpolation GetInterpolation()
	{
		return interpolation;
	}
	
	/// <summary>
	/// A zero move direction marks the sample inactive. In a cannon vehicle other than
	/// LONG_SWORD_CANNON, the interpolation is pointed at the vehicle's transform for position
	/// before the sample is received.
	/// </summary>
	public void UpdateTransform(Vector3 pos, float eulerAnglesY, int timeStamp, Transform transform)
	{
		bool activeState = true;
		if (inputController.inputInfo.moveDirection == Vector3.zero)
		{
			activeState = false;
		}
		NetworkTransform networkTransform = new NetworkTransform(pos, eulerAnglesY, timeStamp, activeState);
		interpolation.SetTransform(transform);
		if (mVehicleState == EPlayerVehicleState.CANNON && mVehicle != null && mVehicle.VehicleType != EVehicleType.LONG_SWORD_CANNON)
		{
			interpolation.SetPositionTransform(mVehicle.GetTransform());
		}
		interpolation.ReceiveTransform(networkTransform);
	}

	public override void Loop(float deltaTime)
	{
		// Skips all per-frame work while the entity object exists but has no child transforms.
		if(entityObject != null && entityObject.transform.childCount == 0)
			return;
		base.Loop(deltaTime);

		if (IsBoss)
		{
			mBossState.Update(this);
		}
		else
		{
			State.NextState(this, deltaTime);
		}
		if (mVehicleState != EPlayerVehicleState.CANNON)
		{
			interpolation.Loop();
		}
		// When not firing, the aim target returns to 0, so the lerp below levels the aim.
		if (!inputController.inputInfo.fire)
		{
			TargetAngleV = 0;
		}
		// The factor deltaTime * 10 closes about a sixth of the remaining angle per frame at 60
		// fps (0.0167 * 10 ≈ 0.17).
		AngleV = Mathf.LerpAngle(AngleV, TargetAngleV, deltaTime * 10);
	}

	public override void Init()
	{
		InitSkills();

		base.Init();
		entityObject.name = channelID.ToString();
		entityObject.layer = PhysicsLayer.REMOTE_PLAYER;
		entityObject.tag = TagName.PLAYER_ROOT;

		// Puts the bag model exactly on its bone.
		Transform bag = entityTransform.FindChild(BoneName.Bag).FindChild("Bag");
		if (bag != null)
		{
			bag.localPosition = Vector3.zero;
		}

		ReduceRemotePlayerQuality();
	}
	
	public override void ChangeWeaponInBag(int bagIndex)
	{
		Weapon newWeapon = userState.GetWeaponInBag(bagIndex);
		if(newWeapon != null)
		{
			ChangeWeapon(newWeapon);
		}
	}

	/// <summary>
	/// After the avatar changes, re-points the interpolation at entityTransform, moves the object
	/// to the BOSS layer, reapplies name and tag, and switches the game mode to GIANT_BETRAYAL.
	/// </summary>
	public override void RefreshAvatar(EnemyType type)
	{
		base.RefreshAvatar(type);
		entityObject.layer = PhysicsLayer.BOSS;
		interpolation.SetTransform(entityTransform);
        GameApp.GetInstance().GetGameMode().ModePlay = Mode.GIANT_BETRAYAL;
		entityObject.name = channelID.ToString();
		entityObject.tag = TagName.PLAYER_ROOT;

		ReduceRemotePlayerQuality();
	}

	public override float GetHitColliderRadius()
	{
		return cc.radius;
	}

	public bool HasLeavedGame()
	{
		return mHasLeavedGame;
	}

	/// <summary>
	/// 降低玩家对战模式的画质
	/// </summary>
	public void ReduceRemotePlayerQuality()
	{
		if (GameApp.GetInstance().GetGameMode().IsVSMode()
			// 如果本机中等机器或低画质机器，则对其他玩家降低画质
			&& (GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility == DeviceCaps.Capbility.General 
			|| GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility == DeviceCaps.Capbility.Middle)
			)
		{
			// Passing true includes renderers on inactive children.
			Renderer[] renderers = entityObject.GetComponentsInChildren<Renderer>(true);
			Shader lod100Shader = null;

			foreach (Renderer renderer in renderers)
			{
				// Reading renderer.materials gives this renderer its own material instances, so
				// the swap affects only this player.
				foreach (Material mat in renderer.materials)
				{
					// Any SNDM_new shader except the LOD100 one is replaced. The LOD100 shader is
					// looked up lazily, and if it cannot be found the material keeps its shader.
					if (mat.shader.name.StartsWith("StarWarfare/SNDM_new") && !mat.shader.name.Equals("StarWarfare/Middle/SNDM_new_LOD100"))
					{
						if (null == lod100Shader)
						{
							lod100Shader = Shader.Find("StarWarfare/Middle/SNDM_new_LOD100");
						}
						if (null != lod100Shader)
						{
							mat.shader = lod100Shader;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Also records that a count has arrived; GetHasGotMaterialInfo returns false until the first
	/// call.
	/// </summary>
	public void SetSwVoidMaterialCount(short count)
	{
		hasGotCoopSwVoidMaterialInfo = true;
		coopVoidMaterialCount = count;	
	}

	public bool GetHasGotMaterialInfo()
	{
		return hasGotCoopSwVoidMaterialInfo;
	}
	
	public short GetCoopVoidMaterialCount()
	{
		return coopVoidMaterialCount;
	}

	public override void OnPickUp(LootType lootType, float param1, float param2)
	{
		base.OnPickUp(lootType, param1, param2);
		int effectId = -1;
		
		switch (lootType)
		{
		case LootType.MONEY:
			// Integer Random.Range(0,100) yields 0–99, so each money sound plays about half the
			// time.
			int audioId = UnityEngine.Random.Range(0,100);
			if(audioId<50)
			{
				AudioManager.GetInstance().PlaySoundAt("_Old/_Audio/pickup/pickup_money01", entityTransform.position);
			}
			else
			{
				AudioManager.GetInstance().PlaySoundAt("_Old/_Audio/pickup/pickup_money02", entityTransform.position);
			}
			effectId = GameApp.GetInstance().GetGameWorld().GetLootEffectIndex(EffectName.CASH_LOOT);
			break;
		case LootType.VEHICLE:
			AudioManager.GetInstance().PlaySoundAt("_Old/_Audio/pickup/pickup_energy", entityTransform.position);
			effectId = GameApp.GetInstance().GetGameWorld().GetLootEffectIndex(EffectName.ENERGY_LOOT);
			break;
		case LootType.PICKUP:
			// The health effect shows only when param1 is 2 or less; larger values show no effect.
			if (param1 <= 2f)
			{
				effectId = GameApp.GetInstance().GetGameWorld().GetLootEffectIndex(EffectName.HP_LOOT);
			}
			break;
		}

		// An effectId of -1 means no effect was chosen, as for loot types not handled above.
		if (effectId != -1)
		{
			GameApp.GetInstance().GetGameWorld().SpawnLootEffect(effectId, entityTransform.position, entityTransform);
		}
	}
	
	/// <summary>
	/// Returns true and calls Do on the one-second timer when it is ready; otherwise returns false.
	/// </summary>
	public bool canBePlayerBossTouch()
	{
		if (beBossTouchTimer.Ready())
		{			
			beBossTouchTimer.Do();
			return true;
		}
		
		return false;
	}
}
