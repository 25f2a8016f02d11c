/*
 * Builds a character by instantiating a skeleton prefab plus head, body, hand, foot and bag
 * prefabs chosen by a five-entry part array. Each part's skinned mesh is rebound to the skeleton's
 * bones, and the part shells are then discarded. ReBuildPlayerAvatar, through ReBuildAvatar,
 * builds in-game players and adds quality choice, layers, a controller, an optional nav obstacle
 * and a shadow. CreateUIAvatar and CreateMainMenuAvatar build shop and menu figures. Each path
 * attaches its own legacy animation clips from Resources and ends with BuildSpecialEffect.
 * lastUserState carries the player's state from ReBuildAvatar into AddAnimations, so that call
 * order must hold.
 */
using UnityEngine;
using System.Collections.Generic;
using Capbility = DeviceCaps.Capbility;
using Avatar_Parts = CustomizeItemType;

class AvatarBuilder
{
	/// <summary>
	/// Set by ReBuildAvatar and read by AddAnimations to find the battle weapons; the UI and
	/// main-menu animation builders reset it to null. Because the builder is shared, a value stays
	/// here until the next of these calls replaces it.
	/// </summary>
	protected UserState lastUserState;
	/// <summary>
	/// Created once, when the class is first used; GetInstance always returns this object, though
	/// the public constructor can still make separate builders, each with its own lastUserState.
	/// </summary>
	protected static AvatarBuilder instance = new AvatarBuilder();
	public AvatarBuilder()
	{
	}
	
	public static AvatarBuilder GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Points each bone slot of a part's renderer at the skeleton transform with the same name,
	/// taking the first match in list order; a slot with no matching name is left null. The
	/// renderer's object is then moved under parentObj, which lifts it out of its part prefab so
	/// the part shell can be destroyed later without taking the renderer with it.
	/// </summary>
	void BindBones(SkinnedMeshRenderer smr, List<Transform> bones, GameObject parentObj)
	{
		// Built as a new array and assigned once at the end; the bones property hands out a copy,
		// so editing it in place would not reach the renderer.
		Transform[] smrBones = new Transform[smr.bones.Length];
		
		for (int i = 0; i < smr.bones.Length; i ++)
		{
			string boneName = smr.bones[i].name;
			for (int j = 0; j < bones.Count; j ++)
			{
				if (boneName == bones[j].name)
				{
					smrBones[i] = bones[j];
					break;
				}
			}
		}
		smr.bones = smrBones;
		smr.transform.parent = parentObj.transform;
	}
	
	/// <summary>
	/// Depth-first, pre-order walk: adds t, then each child subtree in index order, so a parent
	/// always comes before its descendants. Callers start at the skeleton root's first child, so
	/// the prefab root itself is never in the list.
	/// </summary>
	void TraverseBones(Transform t, List<Transform> bones)
	{
		bones.Add(t);
		if (t.childCount > 0)
		{
			for (int i = 0; i < t.childCount; i ++)
			{
				TraverseBones(t.GetChild(i), bones);
			}
		}
	}
	
	/// <summary>
	/// Loads the prefab at Character/Animation/&lt;name&gt; and copies the clip held in its
	/// animation under that same state name onto the player, registered under name. The name must
	/// therefore match both the resource file and the state inside it, and the player must already
	/// have an Animation component.
	/// </summary>
	void AddAnimation(string name, GameObject playerObject)
	{
		GameObject animationObj = Resources.Load("Character/Animation/" + name) as GameObject;
		playerObject.animation.AddClip(animationObj.animation[name].clip, name);
	}
	
	/// <summary>
	/// Adds the shared reaction, death, victory, flight, vehicle, turret and buddy clips, then the
	/// weapon clips for each distinct weapon type among the battle weapons of lastUserState, so
	/// ReBuildAvatar must set that field first.
	/// </summary>
	void AddAnimations(GameObject player, Player p)
	{
		List<Weapon> battleWeapon = lastUserState != null ? lastUserState.GetBattleWeapons() : new List<Weapon>();
		
		// Collects each weapon type once, so two battle weapons of the same type load their clip
		// set a single time.
		HashSet<WeaponType> typeSet = new HashSet<WeaponType>();
		foreach (Weapon w in battleWeapon)
		{
			if (!typeSet.Contains(w.GetWeaponType()))
			{
				typeSet.Add(w.GetWeaponType());
			}
		}
		
		bool hasFlySkill = p.GetSkills().GetSkill(SkillsType.FLY) > 0;
		
		AddAnimation("stand_all_attacked_back", player);
		AddAnimation("stand_all_attacked_back2", player);
		AddAnimation("stand_all_attacked_front", player);
		AddAnimation(AnimationString.Dead01, player);
		AddAnimation(AnimationString.Dead02, player);
		AddAnimation("stand_all_win01", player);
		AddAnimation("stand_all_win02", player);
		AddAnimation("stand_all_hurt", player);
		AddAnimation("stand_all_hurt_idle", player);
		AddAnimation("fly_all_idle", player);
		AddAnimation("fly_all_forward", player);
		AddAnimation("fly_all_back", player);
		AddAnimation("fly_all_left", player);
		AddAnimation("fly_all_right", player);
		AddAnimation("fly_all_dead01", player);
		AddAnimation("fly_all_win01", player);
		
		//ATV animations
		AddAnimation("ATV_mini_idle", player);
		AddAnimation("ATV_mini_forward", player);
		AddAnimation("ATV_mini_back", player);
		AddAnimation("ATV_mini_left", player);
		AddAnimation("ATV_mini_right", player);
		AddAnimation("ATV_mini_shoot_idle", player);
		AddAnimation("ATV_mini_shoot_forward", player);
		AddAnimation("ATV_mini_shoot_back", player);
		AddAnimation("ATV_mini_shoot_left", player);
		AddAnimation("ATV_mini_shoot_right", player);
		AddAnimation("ATV_mini_GetOn", player);
		AddAnimation("ATV_mini_GetOff", player);
		AddAnimation("ATV_mini_FallOff", player);
		//turret
		AddAnimation("UNCC_Turret_FallOff", player);
		AddAnimation("UNCC_Turret_GetOn", player);
		AddAnimation("UNCC_Turret_idle", player);
		AddAnimation("UNCC_Turret_left", player);
		AddAnimation("UNCC_Turret_right", player);
		AddAnimation("UNCC_Turret_shoot_idle", player);
		AddAnimation("UNCC_Turret_shoot_left", player);
		AddAnimation("UNCC_Turret_shoot_right", player);
		
		//Buddy 1
		AddAnimation("UNCC_BUDDY01_idle", player);
		AddAnimation("UNCC_BUDDY01_GetOn", player);
		AddAnimation("UNCC_BUDDY01_left", player);
		AddAnimation("UNCC_BUDDY01_right", player);
		AddAnimation("UNCC_BUDDY01_shoot_left", player);
		AddAnimation("UNCC_BUDDY01_shoot_right", player);
		AddAnimation("UNCC_BUDDY01_GetOff", player);
		
		//Buddy 2
		AddAnimation("UNCC_BUDDY02_idle", player);
		AddAnimation("UNCC_BUDDY02_GetOn", player);
		AddAnimation("UNCC_BUDDY02_GetOff", player);
		AddAnimation("UNCC_BUDDY02_left", player);
		AddAnimation("UNCC_BUDDY02_right", player);
		AddAnimation("UNCC_BUDDY02_shoot_left", player);
		AddAnimation("UNCC_BUDDY02_shoot_right", player);

		// RailGun and MachineGun get a standing run-attack split into _down, _up and _idle clips,
		// plus a flying run-attack and its _idle clip. The sword types get LaserSword sets with 01
		// attack variants, and every other type gets the eight clips of AddWeaponAnimation. For
		// example, a type whose animation name is N adds <Stand>_N_<Idle>, <Stand>_N_<Run> and so
		// on, where the bracketed parts are AnimationString values.
		foreach (WeaponType type in typeSet)
		{
			if (type == WeaponType.RailGun || type == WeaponType.MachineGun)
			{
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Idle, player);
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Run, player);
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Attack, player);
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.RunAttack + "_down", player);
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.RunAttack + "_up", player);
				AddAnimation(AnimationString.Stand + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.RunAttack + "_idle", player);
				AddAnimation(AnimationString.Fly + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Idle, player);
				AddAnimation(AnimationString.Fly + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Run, player);
				AddAnimation(AnimationString.Fly + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.Attack, player);
				AddAnimation(AnimationString.Fly + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.RunAttack, player);
				AddAnimation(AnimationString.Fly + "_" + Weapon.GetAnimationName(type)+ "_" + AnimationString.RunAttack + "_idle", player);
			}
			else if (type == WeaponType.BowSword)
			{
				// BowSword loads both the LaserBow and LaserSword sets, so a single weapon of this
				// type has bow and sword clips available.
				AddWeaponAnimation("LaserBow", player);
				AddWeaponAnimation("LaserSword", player);

				AddAnimation(AnimationString.Stand + "_LaserSword_" + AnimationString.Attack + "01", player);
				AddAnimation(AnimationString.Stand + "_LaserSword_" + AnimationString.RunAttack + "01", player);
				AddAnimation(AnimationString.Fly + "_LaserSword_" + AnimationString.Attack + "01", player);
				AddAnimation(AnimationString.Fly + "_LaserSword_" + AnimationString.RunAttack + "01", player);
			}
			else if (type == WeaponType.Sword)
			{
				AddWeaponAnimation("LaserSword", player);

				AddAnimation(AnimationString.Stand + "_LaserSword_" + AnimationString.Attack + "01", player);
				AddAnimation(AnimationString.Stand + "_LaserSword_" + AnimationString.RunAttack + "01", player);
				AddAnimation(AnimationString.Fly + "_LaserSword_" + AnimationString.Attack + "01", player);
				AddAnimation(AnimationString.Fly + "_LaserSword_" + AnimationString.RunAttack + "01", player);
			}
			else
			{
				AddWeaponAnimation(Weapon.GetAnimationName(type), player);
			}
		}
	}
	
	/// <summary>
	/// Loads idle, run, attack and run-attack clips in standing and flying form for one weapon
	/// animation name, eight clips in all, each named
	/// &lt;prefix&gt;_&lt;weaponAnimName&gt;_&lt;action&gt;.
	/// </summary>
	void AddWeaponAnimation(string weaponAnimName, GameObject player)
	{
		AddAnimation(AnimationString.Stand + "_" + weaponAnimName + "_" + AnimationString.Idle, player);
		AddAnimation(AnimationString.Stand + "_" + weaponAnimName + "_" + AnimationString.Run, player);
		AddAnimation(AnimationString.Stand + "_" + weaponAnimName + "_" + AnimationString.Attack, player);
		AddAnimation(AnimationString.Stand + "_" + weaponAnimName + "_" + AnimationString.RunAttack, player);
		AddAnimation(AnimationString.Fly + "_" + weaponAnimName + "_" + AnimationString.Idle, player);
		AddAnimation(AnimationString.Fly + "_" + weaponAnimName + "_" + AnimationString.Run, player);
		AddAnimation(AnimationString.Fly + "_" + weaponAnimName + "_" + AnimationString.Attack, player);
		AddAnimation(AnimationString.Fly + "_" + weaponAnimName + "_" + AnimationString.RunAttack, player);
	}
	
	/// <summary>
	/// Loads one shop idle clip chosen by weapon type; several types share one clip, and a type not
	/// listed adds no idle. With needShopAnimation set, the show and attack clips of every weapon
	/// family are added as well, whatever type was passed.
	/// </summary>
	void AddAnimationsForUI(GameObject player, bool needShopAnimation, WeaponType type)
	{
		// Drops any user state left on the shared builder by an earlier ReBuildAvatar call; this
		// path never reads it.
		lastUserState = null;
		switch (type)
		{
		case WeaponType.AssaultRifle:
		case WeaponType.LaserRifle:
			AddAnimation("shop_assault_idle", player);
			break;
		case WeaponType.RPG:
		case WeaponType.TwinRPG:
		case WeaponType.TrackingRPG:
		case WeaponType.SplitRPG:
			AddAnimation("shop_RPG_idle", player);
			break;
		case WeaponType.ShotGun:
		case WeaponType.LaserShotGun:
			AddAnimation("shop_shotgun_idle", player);
			break;
		case WeaponType.DoublePistol:
		case WeaponType.ChargeDoublePistol:
			AddAnimation("shop_DoubleP_idle", player);
			break;
		case WeaponType.RailGun:
			AddAnimation("shop_RailGun_idle", player);
			break;
		case WeaponType.MachineGun:
			AddAnimation("shop_jiatelin_idle", player);
			break;
		case WeaponType.BowSword:
			AddAnimation("shop_LaserBow_idle", player);
			break;
		case WeaponType.Sniper:
		case WeaponType.UltraSniper:
			AddAnimation("shop_Sniper_idle", player);
			break;
		case WeaponType.Fist:
		case WeaponType.QuadrupleFist:
		case WeaponType.Myth370Fist:
			AddAnimation("shop_fist_idle", player);
			break;
		case WeaponType.Sword:
			AddAnimation("shop_LaserSword_idle", player);
			break;
		}
		
		if (needShopAnimation)
		{
			AddAnimation("shop_assault_show1", player);
			AddAnimation("shop_assault_show2", player);
			AddAnimation("shop_RPG_show1", player);
			AddAnimation("shop_RPG_show2", player);
			AddAnimation("shop_shotgun_show1", player);
			AddAnimation("shop_shotgun_show2", player);
			AddAnimation("shop_DoubleP_show1", player);
			AddAnimation("shop_DoubleP_show2", player);
			AddAnimation("shop_RailGun_show1", player);
			AddAnimation("shop_RailGun_show2", player);
			AddAnimation("shop_jiatelin_show1", player);
			AddAnimation("shop_jiatelin_show2", player);
			AddAnimation("shop_LaserBow_attack", player);
			AddAnimation("shop_LaserBow_show1", player);
			AddAnimation("shop_LaserBow_show2", player);
			AddAnimation("shop_LaserSword_attack", player);
			AddAnimation("shop_LaserSword_idle", player);
			AddAnimation("shop_Sniper_show1", player);
			AddAnimation("shop_Sniper_show2", player);
			AddAnimation("shop_fist_show1", player);
			AddAnimation("shop_fist_show2", player);
		}
	}
	
	/// <summary>
	/// Loads one start-screen idle clip per weapon family, whatever the player holds, and clears
	/// lastUserState as the shop builder does.
	/// </summary>
	void AddAnimationsForMainMenu(GameObject player)
	{
		lastUserState = null;
		
		AddAnimation("Start_assault_idle", player);
		AddAnimation("Start_RPG_idle", player);
		AddAnimation("Start_shotgun_idle", player);
		AddAnimation("Start_DoubleP_idle", player);
		AddAnimation("Start_RailGun_idle", player);
		AddAnimation("Start_LaserBow_idle", player);
		AddAnimation("Start_Sniper_idle", player);
		AddAnimation("Start_fist_idle", player);
	}
	
	/// <summary>
	/// Assembles an in-game avatar from the part indices in userState, or from part 01 in all five
	/// slots when userState is null. It stores userState for AddAnimations, picks the quality
	/// folder, binds the parts to the skeleton and hangs the bag on the bag bone. It then puts the
	/// parts on the player layer and places the avatar at a fixed position before adding clips and
	/// effects.
	/// </summary>
	GameObject ReBuildAvatar(UserState userState, Player p)
	{
		// Index order is head, body, hand, foot, bag, matching the loads below.
		short[] avatar = new short[5] {1,1,1,1,1};
		
		if (userState != null)
			avatar = userState.GetAvatar();
		
		lastUserState = userState;
		
		// Remote players in versus mode use the L3 folder when the local device's capability is at
		// or below Normal, and any player does when capability is Limited; otherwise
		// QUALITY_LEVEL_1 is used. The first test compares enum values as integers, so it depends
		// on the declaration order of Capbility.
		string qualityLevel = Global.QUALITY_LEVEL_1;
		if (GameApp.GetInstance().GetGameMode().IsVSMode()
			&& p.GameUnitType == EGameUnitType.REMOTE_PLAYER
			&& ((int)GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility <= (int)Capbility.Normal))
		{
			qualityLevel = "L3";
		}
		else if (GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility == Capbility.Limited)
		{
			qualityLevel = "L3";
		}
		
		Object boneModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.BONE_NAME);
		// Each part index is padded to two digits to form its folder name, so 3 becomes "03" and
		// 12 stays "12". Parts load from AVATAR_PATH/quality/NN/part name, and the bag from
		// BAG_PATH/quality/BAG_PREFIX followed by the padded index.
		Object headModel = Resources.Load(Global.AVATAR_PATH + "/" + qualityLevel + "/" + string.Format("{0:D2}", avatar[0]) + "/"
			+ Global.HEAD_NAME);
		Object bodyModel = Resources.Load(Global.AVATAR_PATH + "/" + qualityLevel + "/" + string.Format("{0:D2}", avatar[1]) + "/"
			+ Global.BODY_NAME);
		Object handModel = Resources.Load(Global.AVATAR_PATH + "/" + qualityLevel + "/" + string.Format("{0:D2}", avatar[2]) + "/"
			+ Global.HAND_NAME);
		Object footModel = Resources.Load(Global.AVATAR_PATH + "/" + qualityLevel + "/" + string.Format("{0:D2}", avatar[3]) + "/"
			+ Global.FOOT_NAME);
		Object bagMoudel = Resources.Load(Global.BAG_PATH + "/" + qualityLevel + "/" + Global.BAG_PREFIX + string.Format("{0:D2}", avatar[4]));
	
		// Only the skeleton instance is kept as the result; the four part instances only supply
		// their skinned renderers and are destroyed once those have been rebound.
		GameObject mainAvatar = Object.Instantiate(boneModel) as GameObject;
		GameObject body = Object.Instantiate(bodyModel) as GameObject;
		GameObject head = Object.Instantiate(headModel) as GameObject;
		GameObject hand = Object.Instantiate(handModel) as GameObject;
		GameObject foot = Object.Instantiate(footModel) as GameObject;
		
		GameObject bag = Object.Instantiate(bagMoudel) as GameObject;
		
		List<Transform> boneList = new List<Transform>();
		Transform rootBone = mainAvatar.transform;

		TraverseBones(rootBone.GetChild(0), boneList);

		SkinnedMeshRenderer bodySMR = body.transform.FindChild("body").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer headSMR = head.transform.FindChild("head").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer handSMR = hand.transform.FindChild("hand").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer footSMR = foot.transform.FindChild("foot").GetComponent<SkinnedMeshRenderer>();
		BindBones(bodySMR, boneList, mainAvatar);
		BindBones(headSMR, boneList, mainAvatar);
		BindBones(handSMR, boneList, mainAvatar);
		BindBones(footSMR, boneList, mainAvatar);
		
		// The bag takes the bone's world position before it is parented, so it keeps that offset
		// relative to the bone afterwards. With body index 5 it is moved 0.05 back along world
		// forward and 0.03 up.
		bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position;
		if(avatar[(int)Avatar_Parts.Body] == 5)
			bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position +
				Vector3.forward * -0.05f + Vector3.up * 0.03f;
		bag.transform.parent = mainAvatar.transform.FindChild(BoneName.Bag);
		bag.name = "Bag";
		
		// The part shells can go now because BindBones has already moved their renderers under the
		// skeleton; Destroy takes effect at the end of the frame.
		Object.Destroy(body);
		Object.Destroy(head);
		Object.Destroy(hand);
		Object.Destroy(foot);
		
		bodySMR.gameObject.layer = PhysicsLayer.PLAYER;
		headSMR.gameObject.layer = PhysicsLayer.PLAYER;
		handSMR.gameObject.layer = PhysicsLayer.PLAYER;
		footSMR.gameObject.layer = PhysicsLayer.PLAYER;
		bag.layer = PhysicsLayer.PLAYER;
		
		// Every renderer under the bag, not only the bag's root, is put on the player layer.
		Renderer [] rs = bag.GetComponentsInChildren<Renderer>();
		if(rs != null)
		{
			foreach (Renderer r in rs)
			{
				r.gameObject.layer = PhysicsLayer.PLAYER;
			}
		}
		
		mainAvatar.transform.position = new Vector3(4.0f, 0.0f, -5.0f);
		
		// Must come after lastUserState is assigned above, because AddAnimations reads the weapon
		// list from it.
		AddAnimations(mainAvatar, p);
		
		p.SetBagObj(bag);
		BuildSpecialEffect(avatar, mainAvatar);
		
		return mainAvatar;
	}
	
	/// <summary>
	/// Uses the same assembly as ReBuildAvatar, but always from the QUALITY_LEVEL_1 folder and
	/// without changing layers or position. The avatar array must also hold an entry at
	/// Avatar_Parts.Weapon, which indexes the user's weapon list to choose the shop idle clip.
	/// </summary>
	public GameObject CreateUIAvatar(short[] avatar, bool needShopAnimation = true)
	{		
		Object boneModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.BONE_NAME);
		Object headModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[0]) + "/"
			+ Global.HEAD_NAME);
		Object bodyModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[1]) + "/"
			+ Global.BODY_NAME);
		Object handModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[2]) + "/"
			+ Global.HAND_NAME);
		Object footModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[3]) + "/"
			+ Global.FOOT_NAME);
		Object bagMoudel = Resources.Load(Global.BAG_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + Global.BAG_PREFIX + string.Format("{0:D2}", avatar[4]));
		
		GameObject mainAvatar = Object.Instantiate(boneModel) as GameObject;
		GameObject body = Object.Instantiate(bodyModel) as GameObject;
		GameObject head = Object.Instantiate(headModel) as GameObject;
		GameObject hand = Object.Instantiate(handModel) as GameObject;
		GameObject foot = Object.Instantiate(footModel) as GameObject;
		
		GameObject bag = Object.Instantiate(bagMoudel) as GameObject;
		
		List<Transform> boneList = new List<Transform>();
		Transform rootBone = mainAvatar.transform;

		TraverseBones(rootBone.GetChild(0), boneList);

		SkinnedMeshRenderer bodySMR = body.transform.FindChild("body").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer headSMR = head.transform.FindChild("head").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer handSMR = hand.transform.FindChild("hand").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer footSMR = foot.transform.FindChild("foot").GetComponent<SkinnedMeshRenderer>();
		BindBones(bodySMR, boneList, mainAvatar);
		BindBones(headSMR, boneList, mainAvatar);
		BindBones(handSMR, boneList, mainAvatar);
		BindBones(footSMR, boneList, mainAvatar);
		
		bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position;
		if(avatar[(int)Avatar_Parts.Body] == 5)
			bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position +
				Vector3.forward * -0.05f + Vector3.up * 0.03f;
		bag.transform.parent = mainAvatar.transform.FindChild(BoneName.Bag);
		bag.name = "Bag";
		
		Object.Destroy(body);
		Object.Destroy(head);
		Object.Destroy(hand);
		Object.Destroy(foot);
		
		// The weapon comes from the global user state, not from the avatar array itself, so the
		// index must be valid for that list.
		Weapon thisWeapon = GameApp.GetInstance().GetUserState().GetWeapons()[avatar[(int)Avatar_Parts.Weapon]];
		AddAnimationsForUI(mainAvatar, needShopAnimation, thisWeapon.GetWeaponType());
		
		//attach effect module on avatar
		BuildSpecialEffect(avatar, mainAvatar);
		
		return mainAvatar;
	}
	
	/// <summary>
	/// Uses the same assembly as CreateUIAvatar, but adds the main-menu start clips instead of shop
	/// clips and needs no weapon lookup.
	/// </summary>
	public GameObject CreateMainMenuAvatar(short[] avatar)
	{
		Object boneModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.BONE_NAME);
		Object headModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[0]) + "/"
			+ Global.HEAD_NAME);
		Object bodyModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[1]) + "/"
			+ Global.BODY_NAME);
		Object handModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[2]) + "/"
			+ Global.HAND_NAME);
		Object footModel = Resources.Load(Global.AVATAR_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + string.Format("{0:D2}", avatar[3]) + "/"
			+ Global.FOOT_NAME);
		Object bagMoudel = Resources.Load(Global.BAG_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + Global.BAG_PREFIX + string.Format("{0:D2}", avatar[4]));
		
		GameObject mainAvatar = Object.Instantiate(boneModel) as GameObject;
		GameObject body = Object.Instantiate(bodyModel) as GameObject;
		GameObject head = Object.Instantiate(headModel) as GameObject;
		GameObject hand = Object.Instantiate(handModel) as GameObject;
		GameObject foot = Object.Instantiate(footModel) as GameObject;
		
		GameObject bag = Object.Instantiate(bagMoudel) as GameObject;
		
		List<Transform> boneList = new List<Transform>();
		Transform rootBone = mainAvatar.transform;

		TraverseBones(rootBone.GetChild(0), boneList);

		SkinnedMeshRenderer bodySMR = body.transform.FindChild("body").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer headSMR = head.transform.FindChild("head").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer handSMR = hand.transform.FindChild("hand").GetComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer footSMR = foot.transform.FindChild("foot").GetComponent<SkinnedMeshRenderer>();
		BindBones(bodySMR, boneList, mainAvatar);
		BindBones(headSMR, boneList, mainAvatar);
		BindBones(handSMR, boneList, mainAvatar);
		BindBones(footSMR, boneList, mainAvatar);
		
		bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position;
		if(avatar[(int)Avatar_Parts.Body] == 5)
			bag.transform.position = mainAvatar.transform.FindChild(BoneName.Bag).position +
				Vector3.forward * -0.05f + Vector3.up * 0.03f;
		bag.transform.parent = mainAvatar.transform.FindChild(BoneName.Bag);
		bag.name = "Bag";
		
		Object.Destroy(body);
		Object.Destroy(head);
		Object.Destroy(hand);
		Object.Destroy(foot);
		
		AddAnimationsForMainMenu(mainAvatar);
		
		//attach effect module on avatar
		BuildSpecialEffect(avatar, mainAvatar);
		return mainAvatar;
	}
	
	/// <summary>
	/// Entry point for in-game players: builds the avatar, then adds a character controller centred
	/// 1 unit up, a nav-mesh obstacle for non-robot players that are local or in co-op mode, and a
	/// shadow child.
	/// </summary>
	public GameObject ReBuildPlayerAvatar(UserState userState, Player p)
	{
		GameObject mainAvatar = ReBuildAvatar(userState, p);
		CharacterController cc = mainAvatar.AddComponent<CharacterController>();
		cc.center = new Vector3(0.0f, 1.0f, 0.0f);

		if(!p.IsRobot())
		{
			if(p.IsLocal() || GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				// The obstacle is stored on the player first and then configured through the
				// getter, so the player holds the same component whose height is set.
				NavMeshObstacle obstacle = mainAvatar.AddComponent<NavMeshObstacle>();
				p.SetNavMeshObstacle(obstacle);
				
				p.GetNavMeshObstacle().height = 0.5f;
			}
		}
		
		//add shadow
		GameObject shadow = Resources.Load("_Old/_Effect/Shadow") as GameObject;
		// The shadow takes the avatar's world position and a uniform scale of 0.15 before it is
		// parented, so it follows the avatar afterwards.
		GameObject shadowObj = Object.Instantiate(shadow) as GameObject;
		shadowObj.transform.position = mainAvatar.transform.position;
		shadowObj.transform.localScale = Vector3.one * 0.15f;	// the origin shadow size is too small
		shadowObj.transform.parent = mainAvatar.transform;	
		shadowObj.name = "Shadow";
		
		return mainAvatar;
	}
	
	/// <summary>
	/// Recursive: sets the layer on go and on every descendant, depth-first, whereas ReBuildAvatar
	/// sets only the part renderers and the bag's renderers.
	/// </summary>
	public static void SetModelLayer(GameObject go, int layer)
	{
		go.layer = layer;
		for(int i = 0; i < go.transform.childCount; i ++)
		{
			SetModelLayer(go.transform.GetChild(i).gameObject, layer);
		}
	}
	
	//this function checks equipment attributes and adds additional effect models
	private void BuildSpecialEffect(short[] avatar, GameObject player)
	{
		//notes: add effect model on bones: equipID, bodyID
		//battle wolf set
		if(avatar[(int)Avatar_Parts.Body] == 12)
		{
			// Only body index 12 adds effects. Two prefabs are instantiated and hung on the left
			// and right upper-body child bones, which are found by path from the avatar root. This
			// runs after BindBones, so those bones are already in the skeleton.
			Object partOne = Resources.Load("SW3_Effect/avatar12_L");
			GameObject attachOnObjOne = Object.Instantiate(partOne) as GameObject;
			Object partTwo = Resources.Load("SW3_Effect/avatar12_R");
			GameObject attachOnObjTwo = Object.Instantiate(partTwo) as GameObject;
			attachOnObjOne.transform.parent = player.transform.Find(BoneName.UpperBodyChildL);
			attachOnObjTwo.transform.parent = player.transform.Find(BoneName.UpperBodyChildR);
			
			// Resetting local position, rotation and scale after parenting puts each effect
			// exactly on its bone's pivot and orientation, whatever transform the prefab was saved
			// with.
			attachOnObjOne.transform.localPosition = Vector3.zero;
			attachOnObjTwo.transform.localPosition = Vector3.zero;
			attachOnObjOne.transform.localRotation = Quaternion.identity;
			attachOnObjTwo.transform.localRotation = Quaternion.identity;
			attachOnObjOne.transform.localScale = Vector3.one;
			attachOnObjTwo.transform.localScale = Vector3.one;
		}
	}
}
