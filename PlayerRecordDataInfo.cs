/*
 * Fills a player record panel from either the live UserState or a saved RecordData: last sync
 * date, total play time, gold, mithril and the weapon slots. Both paths then pack avatar part IDs
 * and one weapon ID into a six-slot array for ChangeAvatar. ChangeAvatar replaces the held model
 * with a newly built avatar, attaches the weapon prefab to a hand bone, loops a shop idle
 * animation and parents the model under AvatarFrame. mModel holds the one displayed model that
 * ClearModels, HideModels and ShowModels act on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerRecordDataInfo : MonoBehaviour
{
    public UILabel LastLoginTime;
    public UILabel TotalPlayTime;
    public UILabel Gold;
    public UILabel Mithril;
    public GameObject[] Weapons;
    public UISprite[] WeaponIcons;
    public GameObject Void;
    public GameObject VoidIcon;

    public GameObject AvatarFrame;
    private GameObject mModel;
    private Vector3 m_Pos;
    private string mAnimationName;
    /// <summary>
    /// Fixed rotation and scale applied to every avatar built by ChangeAvatar.
    /// </summary>
    private Vector3 m_Rotation = new Vector3(0.0f, 128.0f, 0.0f);
    private Vector3 m_Scale = Vector3.one * 0.7f;

    public void InitByUserState(UserState userState)
    {
        LastLoginTime.text = string.Empty;
        // A zero tick count means there is no sync time, so the date label is left empty.
        if (userState.GetSyncRecordTime().Ticks > 0)
        {
            LastLoginTime.text = userState.GetSyncRecordTime().ToString("yyyy/MM/dd");
        }
        TimeSpan ts1 = TimeSpan.FromSeconds(userState.GetTotalPlayTime());
        // Days are folded into hours, so play time past a day still reads as hours:minutes; 93784
        // seconds is 1 day 2:03:04 and shows as 26:03.
        TotalPlayTime.text = string.Format("{0:G}:{1:D2}", ts1.Hours + ts1.Days * 24, ts1.Minutes);
        Gold.text = userState.GetCash().ToString();
        Mithril.text = userState.GetMithril().ToString();

        //Deal with weaponIcon
        List<Weapon> battleWeapons = userState.GetBattleWeapons();
        for(int i = 0; i < Weapons.Length; i++)
        {
            // Slots beyond the battle weapon list, or slots holding null, are hidden; the icon
            // name is the prefix at index 5 plus the gun ID.
            if(i < battleWeapons.Count && battleWeapons[i] != null)
            {
                Weapons[i].SetActive(true);
                WeaponIcons[i].spriteName = UIConstant.EQUIPS_ICON_STRING_PREFIX[5] + battleWeapons[i].GunID;
            }
            else
            {
                Weapons[i].SetActive(false);
            }
        }

        // Show avatar
        short[] avatarArray = new short[6];
        short[] player_avatar_array = userState.GetAvatar();
        // The source array must have at most six entries or the copy overruns avatarArray; slot 5
        // is then overwritten with the weapon ID.
        for (int i = 0; i < player_avatar_array.Length; i++)
        {
            avatarArray[i] = player_avatar_array[i];
        }
        // The first battle weapon is the one shown in the avatar's hand.
        Weapon weapon = userState.GetBattleWeapons()[0];
        avatarArray[5] = (short)weapon.GunID;
        ChangeAvatar(avatarArray,false);
    }

    public void InitByRecordData(RecordData recordData)
    {
        LastLoginTime.text = recordData.mSyncRecordTime.ToString("yyyy/MM/dd");
        TimeSpan ts1 = TimeSpan.FromSeconds(recordData.mTotalPlayTime);
        TotalPlayTime.text = string.Format("{0:G}:{1:D2}", ts1.Hours + ts1.Days * 24, ts1.Minutes);
        Gold.text = recordData.mCash.ToString();
        Mithril.text = recordData.mMithril.ToString();
        short[] mWeaponIdArray = recordData.mCustomizeData.mWeaponIdArray;
        short weaponID = 0; //限於程式寫法，所以這裡一定是Primary武器
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (i < mWeaponIdArray.Length && mWeaponIdArray[i] > 0)
            {
                Weapons[i].SetActive(true);
                WeaponIcons[i].spriteName = UIConstant.EQUIPS_ICON_STRING_PREFIX[5] + mWeaponIdArray[i];
                // The first weapon ID above 0 becomes the held weapon; if there is none, slot 5
                // stays 0.
                if (weaponID == 0)
                {
                    weaponID = mWeaponIdArray[i];
                }
            }
            else
            {
                Weapons[i].SetActive(false);
            }
        }

        // Show avatar
        short[] avatarArray = new short[6];
        short[] player_avatar_array = recordData.mCustomizeData.mAvatarIdArray;
        for (int i = 0; i < player_avatar_array.Length; i++)
        {
            avatarArray[i] = player_avatar_array[i];
        }
        avatarArray[5] = weaponID;
        ChangeAvatar(avatarArray,false);
    }

    public void ChangeAvatar(short[] avatar, bool isChangeWeapon)
    {
        // Show avatar
        ClearModels();

        //Fly
        Armor armor = GameApp.GetInstance().GetUserState().GetArmor(4, avatar[4]);
        bool hasFlySkill = (armor.GetSkill(SkillsType.FLY) > 0f) ? true : false;
        // The previous model has just been destroyed, so only one avatar is held at a time.
        GameObject obj = AvatarBuilder.GetInstance().CreateUIAvatar(avatar,true);
        obj.transform.rotation = Quaternion.Euler(m_Rotation);

        // The weapon is looked up in the current user's weapon list even when the panel shows
        // record data.
        Weapon curWeapon = GameApp.GetInstance().GetUserState().GetWeapons()[avatar[5]];
        Transform find = obj.transform.Find(BoneName.Weapon);
        // BowSword weapons mount on the WeaponL bone instead of the default weapon bone.
        if (curWeapon.GetWeaponType() == WeaponType.BowSword)
            find = obj.transform.Find(BoneName.WeaponL);

        // The prefab name pads the weapon ID to two digits, so ID 7 loads the weapon prefix
        // followed by 07.
        string path = Global.WEAPON_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + Global.WEAPON_PREFIX + string.Format("{0:D2}", avatar[5]);
        UnityEngine.Object res = Resources.Load(path);
        GameObject weaponObj = (GameObject)Instantiate(res);
        //移到avatar底下
        weaponObj.transform.parent = find;
        weaponObj.transform.localPosition = Vector3.zero;
        weaponObj.transform.localRotation = Quaternion.identity;
        weaponObj.AddComponent<MaterialChanger>();
        weaponObj.GetComponent<MaterialChanger>().SetMaterialInfo();
        // Double pistol types get a second copy of the same prefab on the WeaponL bone, and both
        // copies are passed to UIInit.
        if(curWeapon.GetWeaponType() != WeaponType.DoublePistol && curWeapon.GetWeaponType() != WeaponType.ChargeDoublePistol)
        {
            curWeapon.UIInit(weaponObj, null);
        }
        else
        {
			Transform find2 = obj.transform.Find(BoneName.WeaponL);
			GameObject weaponObj2 = (GameObject)Instantiate(res);
			//移到avatar底下
			weaponObj2.transform.parent = find2;
			weaponObj2.transform.localPosition = Vector3.zero;
			weaponObj2.transform.localRotation = Quaternion.identity;
			weaponObj2.AddComponent<MaterialChanger>();
			weaponObj2.GetComponent<MaterialChanger>().SetMaterialInfo();
			curWeapon.UIInit(weaponObj, weaponObj2);
        }

        obj.transform.localScale = m_Scale;
        SetGameObject(obj);
        // The idle clip name joins the shop prefix, the weapon's animation suffix and the idle
        // name. That clip must exist on the model, because the indexer returns null for a missing
        // clip.
        mAnimationName = AnimationString.Shop + "_" + curWeapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
        obj.animation[mAnimationName].wrapMode = WrapMode.Loop;
        obj.animation.Play(mAnimationName);
        SetModel(obj);
        // After SetModel places the model at m_Pos, the model is parented under AvatarFrame and
        // its local transform is reset, so it sits at the frame's origin with the fixed rotation
        // and scale.
        obj.transform.parent = AvatarFrame.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(m_Rotation);
        obj.transform.localScale = m_Scale;
    }

    public void SetGameObject(GameObject playerObj)
    {
        // Sets looping on the shop idle clip for each of these four suffixes that the model has.
        SetLowerBodyAnimation(playerObj, "assault");
        SetLowerBodyAnimation(playerObj, "RPG");
        SetLowerBodyAnimation(playerObj, "shotgun");
        SetLowerBodyAnimation(playerObj, "fist");
    }

    public void SetLowerBodyAnimation(GameObject playerObj, string weaponSuffix)
    {
        // Clips missing from the model are skipped.
        if (playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle] != null)
        {
            playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle].wrapMode = WrapMode.Loop;
        }
    }

    public void ClearModels()
    {
        if (mModel != null)
        {
            // Destroys the displayed model and drops the reference, so later calls find no model.
            Destroy(mModel);
            mModel = null;
        }
    }

    public void HideModels()
    {
        if (mModel != null)
        {
            mModel.SetActive(false);
        }
    }

    public void ShowModels()
    {
        if (mModel != null)
        {
            mModel.SetActive(true);
            // Showing the model restarts the idle clip chosen in the last ChangeAvatar.
            mModel.animation.Play(mAnimationName);
        }
    }

    public void SetModel(GameObject obj)
    {
        mModel = obj;
        mModel.transform.position = m_Pos;
    }

    public GameObject GetModel()
    {
        return mModel;
    }
}
