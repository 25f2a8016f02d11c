/*
 * Compares the player's stats under the current equipment with those under a proposed one, and
 * draws the difference as bars and colored numbers. SetStatus builds a temporary skill set for the
 * new equipment, derives power, fire rate, HP and speed for both sides, and passes each pair to
 * RefreshStatus. RefreshStatus maps the values to bar fill through GetStatusFillAmount.
 */
using System;
using UnityEngine;

public class CustomizePlayerStatus : MonoBehaviour
{
    public enum PlayerStatus
    {
        Power = 0,
        FireRate = 1,
        HP = 2,
        Speed = 3,
        StatusCount = 4
    }

    public UISprite[] NormalSprites;
    public UISprite[] IncreaceSprites;
    public UISprite[] DecreaseSprites;
    public UILabel[] PreviewValues;

    /// <summary>
    /// Per-status divisors for bar fill, in PlayerStatus order; the Power entry is not read because
    /// Power has its own curve.
    /// </summary>
    static float[] MaxValues = {500, 12, 430, 14};

    TempPlayerSkill tempPlayerSkill = new TempPlayerSkill();

    public void RefreshStatus(PlayerStatus type, float currentValue, float newValue)
    {
        String colorCode = "[01fdfe]";
        String colorPostfix = UIConstant.COLOR_POSTFIX;
        // On a drop, the normal bar shows the new value and the decrease bar reaches the old one.
        // On a rise, the normal bar keeps the old value and the increase bar reaches the new one.
        // Equal values keep the default color.
        if (currentValue >= newValue)
        {
            NormalSprites[(int)type].fillAmount = GetStatusFillAmount(type, newValue);
            IncreaceSprites[(int)type].fillAmount = GetStatusFillAmount(type, newValue);
            DecreaseSprites[(int)type].fillAmount = GetStatusFillAmount(type, currentValue);
            if (currentValue > newValue)
            {
                colorCode = UIConstant.EQUIP_COMPARE_BAD_PREFIX;
            }
        }
        else
        {
            NormalSprites[(int)type].fillAmount = GetStatusFillAmount(type, currentValue);
            IncreaceSprites[(int)type].fillAmount = GetStatusFillAmount(type, newValue);
            DecreaseSprites[(int)type].fillAmount = GetStatusFillAmount(type, currentValue);
            colorCode = UIConstant.EQUIP_COMPARE_GOOD_PREFIX;
        }

        if (type == PlayerStatus.FireRate)
        {
            PreviewValues[(int)type].text = colorCode + newValue.ToString("#0.00") + colorPostfix;
        }
        else
        {
            PreviewValues[(int)type].text = colorCode + newValue + colorPostfix;
        }

    }

    public float GetStatusFillAmount(PlayerStatus type, float value)
    {
        float amount = 0.0f;

        if (type == PlayerStatus.HP)
        {
            // HP is compressed before scaling: 10000 gives 10000^0.55 ≈ 158, and 158 / 430 ≈ 0.37.
            amount = Mathf.Pow(value, 0.55f) / MaxValues[(int)type];
        }
        else if (type == PlayerStatus.Power)
        {
            // Power uses four linear pieces that meet at quarter marks: 100 gives 0.25, 350 gives
            // 0.25 + 250/1000 = 0.5, and 1500 gives 0.5 + 1150/4600 = 0.75. Values past 5100
            // exceed 1.
            if (value <= 100)
            {
                amount = value / 400;
            }
            else if (value <= 350)
            {
                amount = (value - 100) / 1000 + 0.25f;
            }
            else if (value <= 1500)
            {
                amount = (value - 350) / 4600 + 0.5f;
            }
            else
            {
                amount = (value - 1500) / 14400 + 0.75f;
            }
        }
        else
        {
            amount = value / MaxValues[(int)type];
        }

        return amount;
    }

    public void SetStatus(short[] currentStatus, short[] newStatus)
    {
        float currentPower = 0;
        float newPower = 0;
        float currentFireRate = 0;
        float newFireRate = 0;
        float currentHP = 0;
        float newHP = 0;
        // Speed starts from a base of 6, and the speed skill is added to it.
        float currentSpeed = 6f;
        float newSpeed = 6f;

        UserState userState = GameApp.GetInstance().GetUserState();
        // Arrays compare by reference here, so only the same array instance copies the user's
        // skills unchanged; any other array goes through ChangeEquipment.
        if (currentStatus.Equals(newStatus))
        {
            tempPlayerSkill.SetSkillFromUserState(GameApp.GetInstance().GetUserState());
        }
        else
        {
            tempPlayerSkill.ChangeEquipment(currentStatus, newStatus, GameApp.GetInstance().GetUserState());
        }

        // Slot 5 of each status array holds the weapon ID used to index the weapon list.
        Weapon currentWeapon = userState.GetWeapons()[(int)currentStatus[5]];
        Weapon newWeapon = userState.GetWeapons()[(int)newStatus[5]];

        currentPower = currentWeapon.GetFinalDamageInUI(userState.playerSkill);
        // Fire rate is (1 + shoot speed skill + the skill keyed by the weapon's AccType) /
        // AttackFrenquencyInit. For example, 0.5 with skills 0.2 and 0 gives 1.2 / 0.5 = 2.4.
        currentFireRate = 1 / (currentWeapon.AttackFrenquencyInit / (1 + userState.playerSkill.GetSkill(SkillsType.SHOOT_SPEED)
            + userState.playerSkill.GetSkill(currentWeapon.AccType)));
        currentSpeed += userState.playerSkill.GetSkill(SkillsType.SPEED_BOOTH);

        newPower = newWeapon.GetFinalDamageInUI(tempPlayerSkill);
        newFireRate = 1 / (newWeapon.AttackFrenquencyInit / (1 + tempPlayerSkill.GetSkill(SkillsType.SHOOT_SPEED) + tempPlayerSkill.GetSkill(newWeapon.AccType)));
        newSpeed += tempPlayerSkill.GetSkill(SkillsType.SPEED_BOOTH);

        currentHP = userState.playerSkill.GetSkill(SkillsType.HP_BOOTH);
        currentHP *= 1f + userState.playerSkill.GetSkill(SkillsType.HP_UP_RATE);
        newHP = tempPlayerSkill.GetSkill(SkillsType.HP_BOOTH);
        newHP *= 1f + tempPlayerSkill.GetSkill(SkillsType.HP_UP_RATE);


        RefreshStatus(PlayerStatus.Power, currentPower, newPower);
        RefreshStatus(PlayerStatus.FireRate, currentFireRate, newFireRate);
        RefreshStatus(PlayerStatus.HP, currentHP, newHP);
        RefreshStatus(PlayerStatus.Speed, currentSpeed, newSpeed);
    }
}
