/*
 * Keeps a row of buff icons in sync with the local player. Flask buffs are added once at start,
 * and every 0.1 seconds Update polls the player's advanced skills, item shield and weapon type,
 * adding or destroying icon objects under the grid. AddBuff instantiates each icon and records it
 * either in the skill dictionary, keyed by external id, or in one of four single-object fields.
 * Update uses those records and the matching show flags to avoid duplicates and to find the object
 * to destroy. The static instance lets icons call ShowDescription and HideDescription while
 * pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StateBuff : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy; icons check it for null before calling back.
    /// </summary>
    public static StateBuff mInstance; 
    public enum EBuffType
    {
        FLASK = 0,
        SKILL = 1,
        SHIELD = 2,
        MACHINE_GUN_STACK = 3,
        NIGHTMARE_CHARGE = 4,
        SUPER_SHIELD = 5,
    }
    public GameObject BuffTemplate;
    public UIGrid grid;
    public UIAtlas FlaskIconAtlas;
    public UIAtlas SkillIconAtlas;

    public GameObject DescriptionObj;
    public UISprite DescriptionFrame;
    public UILabel DescriptionLabel;

    public TweenAlpha DescFrameTween;
    public TweenAlpha DescLabelTween;

    /// <summary>
    /// Seconds between polls; Update compares Time.time with mLastUpdateTime, so at 60 frames per
    /// second the body runs about every sixth frame.
    /// </summary>
    float mUpdateInterval = 0.1f;
    float mLastUpdateTime = 0;

    /// <summary>
    /// Each flag records that its icon has been added, so AddBuff runs once per appearance rather
    /// than on every poll; it is set before AddBuff and cleared when the icon is destroyed.
    /// </summary>
    bool isShiledShow;
    bool isMachineGunShow;
    bool isChargeGunShow;
    bool isSuperShieldStateShow;

    GameObject ShieldBuffObject;
    GameObject MachineGunStackObject;
    GameObject ChargeGunStackObject;
    GameObject SuperShieldObject;

    /// <summary>
    /// Icons for advanced skills keyed by external id; a key is present exactly while its icon
    /// exists, which keeps AddBuff's Dictionary.Add from meeting a duplicate key.
    /// </summary>
    Dictionary<int, GameObject> mActivedAdvancedSkillBuffs = new Dictionary<int, GameObject>();
	// Use this for initialization
	void Start () {
        // The timer starts now, so the first poll waits one full interval.
        this.mLastUpdateTime = Time.time;
        this.mActivedAdvancedSkillBuffs.Clear();
        StateBuff.mInstance = this;
        List<Item> flasks = GameApp.GetInstance().GetUserState().GetFlaskItemList();
        foreach (Item i in flasks)
        {
            // Flask icons are neither stored nor removed by this class, so they stay for the life
            // of the HUD.
            this.AddBuff(EBuffType.FLASK, i.GetItemID(), null, i);
        }
	}

    void OnDestroy()
    {
        // Clearing the static stops press handlers on surviving icons from calling into a
        // destroyed HUD.
        StateBuff.mInstance = null;
    }
	
	// Update is called once per frame
	void Update () {
	    //cause this hud is attched to player!!!!!
        //every time update,see if there is any new advanced skill
        if (Time.time - this.mLastUpdateTime >= this.mUpdateInterval)
        {
            // The timestamp is reset to now rather than advanced by the interval, so a long frame
            // delays the next poll instead of causing catch-up polls.
            this.mLastUpdateTime = Time.time;
            Player localPlayerInfo = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (localPlayerInfo != null)
            {
                PlayerSkill playerSkill = localPlayerInfo.GetSkills();
                List<AdvancedSkill> advancedSkillList = playerSkill.GetAdvancedSkills();
                // Collects every current skill's external id so the sweep at the end can remove
                // icons whose skill has left the list entirely.
                List<int> externalIdList = new List<int>();
                bool superShieldFound = false;
                foreach (AdvancedSkill skill in advancedSkillList)
                {
                    externalIdList.Add(skill.GetExternalId());
                    // Only skills with a buff state and a non-empty icon name get an icon; active
                    // ones are added once, and inactive ones have any existing icon destroyed and
                    // the grid re-laid out.
                    if (skill.GetBuffState() != AdvancedSkill.EBuffState.NONE && skill.GetIconName() != String.Empty)
                    {
                        //显示状态栏
                        if (skill.IsActived())
                        {
                            //如果额外id不存在于要显示的buff列表中
                            if (!this.mActivedAdvancedSkillBuffs.ContainsKey(skill.GetExternalId()))
                            {
                                this.AddBuff(EBuffType.SKILL, -1, skill, null);
                            }
                        }
                        else
                        {
                            if (this.mActivedAdvancedSkillBuffs.ContainsKey(skill.GetExternalId()))
                            {
                                GameObject.DestroyImmediate(mActivedAdvancedSkillBuffs[skill.GetExternalId()]);
                                this.mActivedAdvancedSkillBuffs.Remove(skill.GetExternalId());
                                this.grid.Reposition();
                            }
                        }
                    }
                    // The super-shield icon follows any skill with this trigger type whatever its
                    // active state; superShieldFound lets the check after the loop remove the icon
                    // once no such skill remains.
                    if (skill.GetOnTriggerType() == AdvancedSkill.EOnTriggerType.OPEN_SUPER_SHIELD)
                    {
                        superShieldFound = true;
                        if (!this.isSuperShieldStateShow)
                        {
                            this.isSuperShieldStateShow = true;
                            this.AddBuff(EBuffType.SUPER_SHIELD, -1, skill, null);
                        }
                    }
                }
                if (!superShieldFound && this.isSuperShieldStateShow)
                {
                    this.isSuperShieldStateShow = false;
                    if (this.SuperShieldObject != null)
                    {
                        GameObject.DestroyImmediate(SuperShieldObject);
                    }
                    this.grid.Reposition();
                }
                // The shield icon shows while ItemShield is above zero; dropping to 0 destroys it
                // on the next poll.
                if (localPlayerInfo.ItemShield > 0)
                {
                    if (!this.isShiledShow)
                    {
                        this.isShiledShow = true;
                        this.AddBuff(EBuffType.SHIELD, -1, null, null);
                    }
                }
                else if (this.isShiledShow && (this.ShieldBuffObject != null))
                {
                    this.isShiledShow = false;
                    GameObject.DestroyImmediate(ShieldBuffObject);
                    this.grid.Reposition();
                }

                // Stack icons follow the equipped weapon type: switching away destroys the icon,
                // and switching back creates a fresh one.
                if (localPlayerInfo.GetWeapon().GetWeaponType() == WeaponType.MachineGun)
                {
                    if (!this.isMachineGunShow)
                    {
                        this.isMachineGunShow = true;
                        this.AddBuff(EBuffType.MACHINE_GUN_STACK, -1, null, null);
                    }
                }
                else if (this.isMachineGunShow && (this.MachineGunStackObject != null))
                {
                    this.isMachineGunShow = false;
                    GameObject.DestroyImmediate(MachineGunStackObject);
                    this.grid.Reposition();
                }

                if (localPlayerInfo.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
                {
                    if (!this.isChargeGunShow)
                    {
                        this.isChargeGunShow = true;
                        this.AddBuff(EBuffType.NIGHTMARE_CHARGE, -1, null, null);
                    }
                }
                else if (this.isChargeGunShow && (this.ChargeGunStackObject != null))
                {
                    this.isChargeGunShow = false;
                    GameObject.DestroyImmediate(ChargeGunStackObject);
                    this.grid.Reposition();
                }
                //find which skill not exist and destroy it from status hud
                List<int> removedIdList = new List<int>();
                foreach(int id in this.mActivedAdvancedSkillBuffs.Keys)
                {
                    if(!externalIdList.Contains(id))
                    {
                        removedIdList.Add(id);
                    }
                }
                foreach(int id in removedIdList)
                {
                    GameObject.DestroyImmediate(this.mActivedAdvancedSkillBuffs[id]);
                    this.mActivedAdvancedSkillBuffs.Remove(id);
                    this.grid.Reposition();
                }
            }
        }
	}

    /// <summary>
    /// Builds one icon from BuffTemplate under the grid and initialises it for the given type.
    /// buffId is read only for flasks, and skill only for skill and super-shield icons, so callers
    /// pass -1 or null otherwise.
    /// </summary>
    public void AddBuff(EBuffType type, int buffId, AdvancedSkill skill, Item item)
    {
        GameObject tmpGameObjectBuff = (GameObject)GameObject.Instantiate(this.BuffTemplate, Vector3.zero, Quaternion.identity);
        // Setting the parent keeps world scale, so local scale and position are reset afterwards
        // to give the icon unit scale inside the grid before layout.
        tmpGameObjectBuff.transform.parent = this.grid.transform;
        tmpGameObjectBuff.transform.localScale = Vector3.one;
        tmpGameObjectBuff.transform.localPosition = Vector3.zero;
        StateBuffContent tmpContext = tmpGameObjectBuff.GetComponent<StateBuffContent>();
        
        switch (type)
        {
            case EBuffType.FLASK :
                // With buffId -1, or a null skill, the icon is still created but not initialised,
                // and a skill icon without a skill is not tracked in the dictionary.
                if (buffId != -1)
                {
                    tmpContext.InitForFlask(this.FlaskIconAtlas, buffId, item);
                }
                break;
            case EBuffType.SKILL:
                if (skill != null)
                {
                    tmpContext.InitForSkill(this.SkillIconAtlas, skill);
                    this.mActivedAdvancedSkillBuffs.Add(skill.GetExternalId(), tmpGameObjectBuff);
                }
                break;
            case EBuffType.SHIELD:
                // Storing the object lets Update destroy exactly this icon when its condition
                // ends.
                this.ShieldBuffObject = tmpGameObjectBuff;
                tmpContext.InitForShield(this.SkillIconAtlas);
                break;
            case EBuffType.MACHINE_GUN_STACK:
                this.MachineGunStackObject = tmpGameObjectBuff;
                tmpContext.InitForMachineGun(this.SkillIconAtlas);
                break;
            case EBuffType.NIGHTMARE_CHARGE:
                this.ChargeGunStackObject = tmpGameObjectBuff;
                tmpContext.InitForChargeGun(this.SkillIconAtlas);
                break;
            case EBuffType.SUPER_SHIELD:
                this.SuperShieldObject = tmpGameObjectBuff;
                tmpContext.InitForSuperShield(this.SkillIconAtlas, skill);
                break;
        } 
        tmpContext.SetAlpha(0.8f);
        this.grid.Reposition();
    }

    /// <summary>
    /// The popup takes the pressed icon's frame sprite, so a buff or debuff frame carries over to
    /// it.
    /// </summary>
    public void ShowDescription(string desc, string frameSpriteName)
    {
        this.DescriptionObj.SetActive(true);
        this.DescriptionLabel.text = desc;
        this.DescriptionFrame.spriteName = frameSpriteName;
    }

    public void HideDescription()
    {
        this.DescriptionObj.SetActive(false);
    }
}
