/*
 * Drives one buff icon made by StateBuff.AddBuff. One of the InitFor methods sets the buff type,
 * icon sprite and size. Update then refreshes the countdown mask and the count label each frame
 * from the skill, shield or weapon matching that type. Press events show the buff's description
 * through the StateBuff instance, and hide it on release or when the icon is destroyed while held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StateBuffContent : MonoBehaviour
{
    public UISprite BuffIcon;
    public UISprite BuffFrame;
    public UISprite CountDownMask;
    public UILabel FoldCount;

    /// <summary>
    /// Set by the InitFor call; Update and OnPress branch on it.
    /// </summary>
    StateBuff.EBuffType mEBuffType;
    AdvancedSkill mSkill;
    Item mItem;
    bool mIsPressed = false;

    /// <summary>
    /// Filled in Start from every UIWidget in the icon's hierarchy; SetAlpha works only on this
    /// list.
    /// </summary>
    List<UIWidget> mWidgets = new List<UIWidget>();
	// Use this for initialization
	void Start () {
        this.mIsPressed = false;
        this.mWidgets.Clear();
        foreach(UIWidget i in this.GetComponentsInChildren<UIWidget>())
        {
            this.mWidgets.Add(i);
        }
        // Clears the count label copied from the template; skill and stack icons rewrite it in
        // Update.
        this.FoldCount.text = String.Empty;
	}
	
	// Update is called once per frame
	void Update () {
        if (this.mEBuffType == StateBuff.EBuffType.SKILL && mSkill != null)
        {
            // Mask fill tracks the skill's active-time fraction. The label shows the stack count
            // only when it is above zero: 3 stacks shows "3", and 0 shows nothing.
            this.CountDownMask.fillAmount = this.mSkill.ActivedTimePercentage();
            if (this.mSkill.GetStackTimes() > 0)
            {
                this.FoldCount.text = this.mSkill.GetStackTimes().ToString();
            }
            else
            {
                this.FoldCount.text = String.Empty;
            }
        }
        else if (this.mEBuffType == StateBuff.EBuffType.SHIELD)
        {
            Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            // Casting to float makes the division floating-point, so 30 of 120 shield gives a fill
            // of 0.25 rather than 0.
            this.CountDownMask.fillAmount = (float)localPlayer.ItemShield / localPlayer.MaxItemShield;
        }
        else if (this.mEBuffType == StateBuff.EBuffType.MACHINE_GUN_STACK)
        {
            Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            // The type check guards the cast: StateBuff polls only every 0.1 seconds, so this icon
            // can outlive a weapon change by a few frames.
            if (localPlayer.GetWeapon().GetWeaponType() == WeaponType.MachineGun)
            {
                this.FoldCount.text = ((MachineGun)localPlayer.GetWeapon()).GetStackNum().ToString();
            }
        }
        else if (this.mEBuffType == StateBuff.EBuffType.NIGHTMARE_CHARGE)
        {
            Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (localPlayer.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
            {
                this.FoldCount.text = ((ChargeDoublePistol)localPlayer.GetWeapon()).GetCharge().ToString();
            }
        }
        else if (this.mEBuffType == StateBuff.EBuffType.SUPER_SHIELD)
        {
            Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if(this.mSkill != null)
            {
                // An inactive super-shield skill blanks the label and mask. While it is active,
                // the label shows the fraction as a percentage and the mask shows the remainder:
                // 0.25 gives "25.00" and a fill of 0.75.
                if (!this.mSkill.IsActived())
                {
                    this.FoldCount.text = String.Empty;
                    this.CountDownMask.fillAmount = 0;
                }
                else
                {
	                float duration = this.mSkill.ActivedTimePercentage();
	                this.FoldCount.text = (duration * 100).ToString("#0.00");
                    this.CountDownMask.fillAmount = 1 - duration;
                }
            }
        }
	}

    public void InitForFlask(UIAtlas atlas, int buffId, Item item)
    {
        this.mEBuffType = StateBuff.EBuffType.FLASK;
        this.mItem = item;
        this.BuffIcon.atlas = atlas;
        // Flask sprites are numbered three apart, so buffId 2 gives "item_18"; the size is fixed
        // at 65 by 80.
        this.BuffIcon.spriteName = "item_" + (12 + 3 * buffId);
        this.BuffIcon.width = 65;
        this.BuffIcon.height = 80;
    }

    public void InitForShield(UIAtlas atlas)
    {
        this.mEBuffType = StateBuff.EBuffType.SHIELD;
        this.BuffIcon.atlas = atlas; 
        this.BuffIcon.spriteName = "BuffICON1";
        // MakePixelPerfect sets the sprite to its native size, and the width and height that
        // follow override it with a fixed 50 by 50.
        this.BuffIcon.MakePixelPerfect();
        this.BuffIcon.width = 50;
        this.BuffIcon.height = 50;
    }

    public void InitForMachineGun(UIAtlas atlas)
    {
        this.mEBuffType = StateBuff.EBuffType.MACHINE_GUN_STACK;
        // Stack icons show "0" until Update reads the weapon's count.
        this.FoldCount.text = "0";
        this.BuffIcon.atlas = atlas;
        this.BuffIcon.spriteName = "BuffICON3";
        this.BuffIcon.MakePixelPerfect();
        this.BuffIcon.width = 50;
        this.BuffIcon.height = 50;
    }

    public void InitForChargeGun(UIAtlas atlas)
    {
        this.mEBuffType = StateBuff.EBuffType.NIGHTMARE_CHARGE;
        this.FoldCount.text = "0";
        this.BuffIcon.atlas = atlas;
        this.BuffIcon.spriteName = "BuffICON4";
        this.BuffIcon.MakePixelPerfect();
        this.BuffIcon.width = 50;
        this.BuffIcon.height = 50;
    }

    public void InitForSuperShield(UIAtlas atlas, AdvancedSkill skill)
    {
        this.mEBuffType = StateBuff.EBuffType.SUPER_SHIELD;
        this.FoldCount.text = String.Empty;
        this.BuffIcon.atlas = atlas;
        this.BuffIcon.spriteName = "BuffICON5";
        this.BuffIcon.MakePixelPerfect();
        this.BuffIcon.width = 50;
        this.BuffIcon.height = 50;
        // The skill is kept so Update can read its active state and time each frame.
        this.mSkill = skill;
    }

    public void InitForSkill(UIAtlas atlas, AdvancedSkill skill)
    {
        this.mEBuffType = StateBuff.EBuffType.SKILL;
        this.mSkill = skill;
        this.BuffIcon.atlas = atlas;
        this.BuffIcon.spriteName = skill.GetIconName();
        this.BuffIcon.MakePixelPerfect();
        this.BuffIcon.width = 60;
        this.BuffIcon.height = 56;
        // The frame sprite marks buff or debuff; any other state leaves the template frame, which
        // is also what the description popup receives.
        if (skill.GetBuffState() == AdvancedSkill.EBuffState.BUFF)
        {
            this.BuffFrame.spriteName = "buff_1";
        }
        else if (skill.GetBuffState() == AdvancedSkill.EBuffState.DEBUFF)
        {
            this.BuffFrame.spriteName = "buff_2";
        }
    }

    /// <summary>
    /// Multiplies rather than sets each widget's alpha, so calls compound: 0.8 applied twice leaves
    /// a widget at 0.64 of its alpha.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        foreach(UIWidget widget in this.mWidgets)
        {
            widget.alpha *= alpha;
        }
    }

    /// <summary>
    /// Records the press so OnDestroy knows whether a popup is open. While pressed, the text comes
    /// from the skill, the flask item or a localized key for the type, and any release hides the
    /// popup.
    /// </summary>
    void OnPress(bool isPressed)
    {
        this.mIsPressed = isPressed;
        if (StateBuff.mInstance != null)
        {
            if (isPressed)
            {
                if (this.mEBuffType == StateBuff.EBuffType.SKILL && this.mSkill != null)//skill
                {
                    StateBuff.mInstance.ShowDescription(this.mSkill.GetBuffDesc(), this.BuffFrame.spriteName);
                }
                else if (this.mEBuffType == StateBuff.EBuffType.FLASK && this.mItem != null)//flask
                {
                    StateBuff.mInstance.ShowDescription(this.mItem.GetBuffDesc(), this.BuffFrame.spriteName);
                }
                else if (this.mEBuffType == StateBuff.EBuffType.SHIELD)
                {
                    StateBuff.mInstance.ShowDescription(LocalizationManager.GetInstance().GetString("LOC_BUFF_TIPS_0"), this.BuffFrame.spriteName);
                }
                else if (this.mEBuffType == StateBuff.EBuffType.MACHINE_GUN_STACK)
                {
                    StateBuff.mInstance.ShowDescription(LocalizationManager.GetInstance().GetString("LOC_BUFF_TIPS_12"), this.BuffFrame.spriteName);
                }
                else if (this.mEBuffType == StateBuff.EBuffType.NIGHTMARE_CHARGE)
                {
                    StateBuff.mInstance.ShowDescription(LocalizationManager.GetInstance().GetString("LOC_BUFF_TIPS_14"), this.BuffFrame.spriteName);
                }
                else if (this.mEBuffType == StateBuff.EBuffType.SUPER_SHIELD)
                {
                    StateBuff.mInstance.ShowDescription(LocalizationManager.GetInstance().GetString("LOC_BUFF_TIPS_15"), this.BuffFrame.spriteName);
                }
            }
            else
            {
                StateBuff.mInstance.HideDescription();
            }
        }
    }

    void OnDestroy()
    {
        // An icon destroyed while held gets no release event, so the popup is hidden here instead.
        if (this.mIsPressed && StateBuff.mInstance != null)
        {
            StateBuff.mInstance.HideDescription();
        }
    }
}
