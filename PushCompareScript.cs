/*
 * Fills one stat bar and its two labels to compare the player's current loadout with a candidate
 * one. The candidate can be an IAP package, a trial weapon or a weapon upgrade. The first two
 * paths copy the current avatar array and build a trial array, then let a separate TempPlayerSkill
 * recompute skills for the trial through ChangeEquipment. Each then computes the stat named by the
 * type field for both sides. When the trial side is not better the panel deactivates itself;
 * otherwise UpSprite grows from BaseSprite's fill by the ratio and the labels show the base value
 * and the gain. The upgrade path instead scales both bars against fixed maxima or the max-level
 * value.
 */
using UnityEngine;

public class PushCompareScript : MonoBehaviour
{
    public enum ECompareType
    {
        HP,
        DPS,
        FireRate,
        Speed,
        Damage
    }

    /// <summary>
    /// Set in the inspector and read by every Init method to pick the stat. Neither Init overload
    /// handles Damage. InitForWeaponUpgradePush handles only Damage, FireRate and Speed. Unhandled
    /// values leave the widgets as the scene set them.
    /// </summary>
    public ECompareType type;

    public UISprite BaseSprite;
    public UISprite UpSprite;
    public UILabel BaseValueLabel;
    public UILabel UpValueLabel;

    IapScript.IapPackageType packageType;

    /// <summary>
    /// Compares the current loadout with the one this package would give. Only a lower package
    /// value hides the panel, so equal values still show with a +0 gain.
    /// </summary>
    public void Init(IapScript.IapPackageType iapPackageType)
    {
        packageType = iapPackageType;
        UserState state = GameApp.GetInstance().GetUserState();
        // The trial side's skills live in this new object, while state.playerSkill serves as the
        // current side in every comparison below.
        TempPlayerSkill skill = new TempPlayerSkill();
        skill.SetSkillFromUserState(GameApp.GetInstance().GetUserState());
        short[] nowEquip = state.GetAvatar();
        // Copied into a fresh six-slot array so the weapon-slot write below changes only this
        // local copy.
        short[] nowAvatar = new short[6];
        for (int i = 0; i < nowEquip.Length; i++)
        {
            nowAvatar[i] = nowEquip[i];
        }
        // The current weapon slot is taken from the first battle weapon rather than from the
        // avatar array.
        nowAvatar[(int)PlayerAvatarCate.WEAPON] = (short)state.GetBattleWeapons()[0].GunID;

        short[] trialEquip = new short[6];
        GameDataTable iapPackageTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
        // Armour IDs are the package row values divided by 10 with integer division, so a stored
        // 1234 becomes 123. The weapon ID is used as stored.
        trialEquip[(int)PlayerAvatarCate.HEAD] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.HEAD) / 10);
        trialEquip[(int)PlayerAvatarCate.BODY] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.BODY) / 10);
        trialEquip[(int)PlayerAvatarCate.LEG] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.LEG) / 10);
        trialEquip[(int)PlayerAvatarCate.CHEST] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.CHEST) / 10);
        trialEquip[(int)PlayerAvatarCate.BACK] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.PACK) / 10);
        trialEquip[(int)PlayerAvatarCate.WEAPON] = (short)(iapPackageTable.GetInt((int)packageType, (int)IapPackageData.WEAPON_ID));
        // A package with no back item (0 after the division, so any stored value below 10) keeps
        // the player's current back item, so that slot counts as unchanged.
        if (trialEquip[(int)PlayerAvatarCate.BACK] == 0)
        {
            trialEquip[(int)PlayerAvatarCate.BACK] = nowAvatar[(int)PlayerAvatarCate.BACK];
        }
        skill.ChangeEquipment(nowAvatar, trialEquip, GameApp.GetInstance().GetUserState());

        switch (type)
        {
            case ECompareType.HP:
                // HP is HP_BOOTH scaled by 1 plus HP_UP_RATE, so 500 with a 0.2 rate gives 600.
                float nowHp = state.playerSkill.GetSkill(SkillsType.HP_BOOTH);
                nowHp = nowHp * (1 + state.playerSkill.GetSkill(SkillsType.HP_UP_RATE));
                float trialHp = skill.GetSkill(SkillsType.HP_BOOTH);
                trialHp = trialHp * (1 + skill.GetSkill(SkillsType.HP_UP_RATE));
                if (trialHp < nowHp)
                {
                    gameObject.SetActive(false);
                    return;
                }
                // Example: now 600 and trial 750 give a ratio of 1.25, so a base fill of 0.4
                // becomes an up fill of 0.5, and the labels read 600 and +150.
                float hpFill = trialHp / nowHp;
                UpSprite.fillAmount = BaseSprite.fillAmount * hpFill;
                UpValueLabel.text = "+" + ((int)(trialHp - nowHp));
                BaseValueLabel.text = ((int)nowHp).ToString();
                break;

            case ECompareType.DPS:
                // Both weapons are fetched from the player's weapon list, using slot 5 of each
                // array as the key.
                Weapon nowWeapon = state.GetWeapons()[nowAvatar[5]];
                Weapon trialWeapon = state.GetWeapons()[trialEquip[5]];
                float nowBulletDamage = nowWeapon.GetFinalDamageInUI(state.playerSkill);
                // The rate is (1 + SHOOT_SPEED + the weapon's AccType skill) /
                // AttackFrenquencyInit. An init of 0.5 with bonuses totalling 0.2 gives 2.4, and a
                // damage of 30 then yields a DPS of 72.
                float nowBps = 1.0f / (nowWeapon.AttackFrenquencyInit /
                    (1.0f + state.playerSkill.GetSkill(SkillsType.SHOOT_SPEED) + state.playerSkill.GetSkill(nowWeapon.AccType)));
                float nowDps = nowBulletDamage * nowBps;
                float trialBulletDamage = trialWeapon.GetFinalDamageInUI(skill);
                float trialBps = 1.0f / (trialWeapon.AttackFrenquencyInit /
                    (1.0f + skill.GetSkill(SkillsType.SHOOT_SPEED) + skill.GetSkill(trialWeapon.AccType)));
                float trialDps = trialBulletDamage * trialBps;
                if (trialDps < nowDps)
                {
                    gameObject.SetActive(false);
                    return;
                }
                float dpsFill = trialDps / nowDps;
                UpSprite.fillAmount = BaseSprite.fillAmount * dpsFill;
                // The int cast truncates before formatting, so a gain of 12.9 shows as +12.
                UpValueLabel.text = "+" + ((int)(trialDps - nowDps)).ToString("#0");
                BaseValueLabel.text = ((int)nowDps).ToString("#0");
                break;

            // FireRate and Speed compute nothing for packages, so the panel keeps whatever the
            // scene set.
            case ECompareType.FireRate:
                break;

            case ECompareType.Speed:
                break;
        }
    }

    /// <summary>
    /// Compares the current weapon with a trial weapon while every armour slot stays the same, so
    /// any difference comes from the weapon slot alone. Unlike the package overload, equal values
    /// also hide the panel.
    /// </summary>
    public void Init(short trialWeaponID)
    {
        UserState state = GameApp.GetInstance().GetUserState();
        TempPlayerSkill skill = new TempPlayerSkill();
        skill.SetSkillFromUserState(GameApp.GetInstance().GetUserState());
        short[] nowEquip = state.GetAvatar();
        short[] nowAvatar = new short[6];
        for (int i = 0; i < nowEquip.Length; i++)
        {
            nowAvatar[i] = nowEquip[i];
        }
        // Here the current weapon comes from the first weapon of the current customize set instead
        // of the battle weapon list.
        nowAvatar[(int)PlayerAvatarCate.WEAPON] = state.GetCurrentCustomize().mWeaponIdArray[0];

        short[] trialEquip = new short[6];
        GameDataTable iapPackageTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
        trialEquip[(int)PlayerAvatarCate.HEAD] = nowAvatar[(int)PlayerAvatarCate.HEAD];
        trialEquip[(int)PlayerAvatarCate.BODY] = nowAvatar[(int)PlayerAvatarCate.BODY];
        trialEquip[(int)PlayerAvatarCate.LEG] = nowAvatar[(int)PlayerAvatarCate.LEG];
        trialEquip[(int)PlayerAvatarCate.CHEST] = nowAvatar[(int)PlayerAvatarCate.CHEST];
        trialEquip[(int)PlayerAvatarCate.BACK] = nowAvatar[(int)PlayerAvatarCate.BACK];
        trialEquip[(int)PlayerAvatarCate.WEAPON] = trialWeaponID;
        skill.ChangeEquipment(nowAvatar, trialEquip, GameApp.GetInstance().GetUserState());

        // Looked up once before the switch because both DPS and FireRate need them.
        Weapon nowWeapon = state.GetWeapons()[nowAvatar[(int)PlayerAvatarCate.WEAPON]];
        Weapon trialWeapon = state.GetWeapons()[trialEquip[(int)PlayerAvatarCate.WEAPON]];
        switch (type)
        {
            case ECompareType.HP:
                float nowHp = state.playerSkill.GetSkill(SkillsType.HP_BOOTH);
                nowHp = nowHp * (1 + state.playerSkill.GetSkill(SkillsType.HP_UP_RATE));
                float trialHp = skill.GetSkill(SkillsType.HP_BOOTH);
                trialHp = trialHp * (1 + skill.GetSkill(SkillsType.HP_UP_RATE));
                if (trialHp <= nowHp)
                {
                    gameObject.SetActive(false);
                    return;
                }
                float hpFill = trialHp / nowHp;
                UpSprite.fillAmount = BaseSprite.fillAmount * hpFill;
                UpValueLabel.text = "+" + ((int)(trialHp - nowHp));
                BaseValueLabel.text = ((int)nowHp).ToString();
                break;

            case ECompareType.DPS:
                float nowBulletDamage = nowWeapon.GetFinalDamageInUI(state.playerSkill);
                float nowBps = 1.0f / (nowWeapon.AttackFrenquencyInit /
                    (1.0f + state.playerSkill.GetSkill(SkillsType.SHOOT_SPEED) + state.playerSkill.GetSkill(nowWeapon.AccType)));
                float nowDps = nowBulletDamage * nowBps;
                float trialBulletDamage = trialWeapon.GetFinalDamageInUI(skill);
                float trialBps = 1.0f / (trialWeapon.AttackFrenquencyInit /
                    (1.0f + skill.GetSkill(SkillsType.SHOOT_SPEED) + skill.GetSkill(trialWeapon.AccType)));
                float trialDps = trialBulletDamage * trialBps;
                if (trialDps <= nowDps)
                {
                    gameObject.SetActive(false);
                    return;
                }
                float dpsFill = trialDps / nowDps;
                UpSprite.fillAmount = BaseSprite.fillAmount * dpsFill;
                UpValueLabel.text = "+" + ((int)(trialDps - nowDps)).ToString("#0");
                BaseValueLabel.text = ((int)nowDps).ToString("#0");
                break;

            case ECompareType.FireRate:
                // Uses the DPS rate formula without the damage factor and shows two decimals, so
                // 2.4 against 3.0 reads 2.40 and +0.60.
                float nowFireRate = 1.0f / (nowWeapon.AttackFrenquencyInit /
                    (1.0f + state.playerSkill.GetSkill(SkillsType.SHOOT_SPEED) + state.playerSkill.GetSkill(nowWeapon.AccType)));
                float trialFireRate = 1.0f / (trialWeapon.AttackFrenquencyInit /
                    (1.0f + skill.GetSkill(SkillsType.SHOOT_SPEED) + skill.GetSkill(trialWeapon.AccType)));
                if (trialFireRate <= nowFireRate)
                {
                    gameObject.SetActive(false);
                    return;
                }
                float fireRateFill = trialFireRate / nowFireRate;
                UpSprite.fillAmount = BaseSprite.fillAmount * fireRateFill;
                UpValueLabel.text = "+" + (trialFireRate - nowFireRate).ToString("#0.00");
                BaseValueLabel.text = nowFireRate.ToString("#0.00");
                break;

            case ECompareType.Speed:
                // Speed is a base of 6 plus SPEED_BOOTH, so a 0.5 bonus gives 6.5, shown to one
                // decimal.
                float nowSpeed = 6.0f + state.playerSkill.GetSkill(SkillsType.SPEED_BOOTH);
                float trialSpeed = 6.0f + skill.GetSkill(SkillsType.SPEED_BOOTH);
                if (trialSpeed <= nowSpeed)
                {
                    gameObject.SetActive(false);
                    return;
                }
                float speedFill = trialSpeed / nowSpeed;
                UpSprite.fillAmount = BaseSprite.fillAmount * speedFill;
                UpValueLabel.text = "+" + (trialSpeed - nowSpeed).ToString("#0.0");
                BaseValueLabel.text = nowSpeed.ToString("#0.0");
                break;
        }
    }

    /// <summary>
    /// Fills the bars for an upgrade offer from the weapon's own data; no skills or equipment are
    /// consulted. Both bars are absolute fractions of a maximum, not a ratio applied to the base
    /// fill.
    /// </summary>
    public void InitForWeaponUpgradePush(Weapon weapon, int oldLevel, int newLevel)
    {
        int gunID = weapon.GunID;
        switch (type)
        {
            case ECompareType.Damage:
                float damageOld;
                float damageNew;

                damageOld = weapon.GetDamageByLevel(oldLevel);
                damageNew = weapon.GetDamageByLevel(newLevel);
                float damageMax = weapon.GetDamageByLevel(Global.MAX_LEVEL_WEAPONW);

                // Example: max-level damage 200, old 40.2 and new 55 give fills of about 0.20 and
                // 0.28. The labels read 41 and +15 because each value is rounded up.
                BaseSprite.fillAmount = damageOld / damageMax;
                UpSprite.fillAmount = damageNew / damageMax;
                BaseValueLabel.text = string.Format("{0}", Mathf.CeilToInt(damageOld));
                UpValueLabel.text = string.Format("+{0}", Mathf.CeilToInt(damageNew - damageOld));
                break;

            case ECompareType.FireRate:
            case ECompareType.Speed:
                float attackFrequency = 1.0f;
                float weapon_speed = 0.0f;

                // FireRate and Speed here do not depend on the levels passed in. Both come from
                // the weapon's row in the equipment table, and UpSprite is emptied.
                GameDataTable gdt = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
                // Rows 0 to Count-2 are scanned, stopping at the first matching GUN_ID. With no
                // match the defaults of 1.0 and 0.0 stay.
                for (int i = 0; i < gdt.Count - 1; i++)
                {
                    int gun_id = gdt.GetInt(i, (int)WeaponDataType.GUN_ID);
                    if (gun_id == gunID)
                    {
                        // The table value is inverted, so 0.1 becomes 10, which fills 10/14, about
                        // 0.71, of the bar below.
                        attackFrequency = 1.0f / gdt.GetFloat(i, (int)WeaponDataType.ATTACK_FREQUENCY);
                        weapon_speed = gdt.GetFloat(i, (int)WeaponDataType.WEAPON_SPEED);
                        break;
                    }
                }

                if (type == ECompareType.FireRate)
                {
                    // 射速
                    float fireRateMax = 14.0f;
                    // A rate of 14 fills the bar completely.
                    BaseSprite.fillAmount = attackFrequency / fireRateMax;
                    UpSprite.fillAmount = 0;
                    BaseValueLabel.text = attackFrequency.ToString("#0.00");
                    UpValueLabel.text = string.Empty;
                }
                else if (type == ECompareType.Speed)
                {
                    // 速度
                    float speedMin = -2;
                    float speedMax = 2;
                    // Maps the range -2..2 onto 0..1, so a speed of 0 gives 0.5 and a speed of 1
                    // gives 0.75.
                    BaseSprite.fillAmount = (weapon_speed - speedMin) / (speedMax - speedMin);
                    UpSprite.fillAmount = 0f;
                    BaseValueLabel.text = weapon_speed.ToString("#0.0");
                    UpValueLabel.text = string.Empty;
                }
                break;
        }
    }
}
