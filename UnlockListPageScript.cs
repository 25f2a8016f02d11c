/*
 * Shows a popup listing everything newly unlocked, either after a PVP rank-up (OpenByLevelUp) or
 * after clearing a campaign stage (OpenByStageClear). Each opener records its mode in
 * mIsForCampain, clears the grid, and collects the skills, weapons and armor whose unlock
 * condition matches exactly. GenerateUnlockedContents then creates one UnlockContentScript row per
 * entry, lays out the grid and replays the tweens. If nothing matches, the opener acts as if
 * Confirm had been clicked. Both buttons feed OnButtonClicked, which hides the page or exits the
 * matching result page depending on the mode, and the customize button also sets the static
 * IsGoToCustomize flag.
 */
using UnityEngine;

public class UnlockContentScript : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Type;
    public UILabel Name;

    /// <summary>
    /// Fills one row: the sprite name, then the type label and the name label.
    /// </summary>
    public void Init(string iconString, string typeString, string nameString)
    {
        Icon.spriteName = iconString;
        Type.text = typeString;
        Name.text = nameString;
    }
}

public class UnlockListPageScript : MonoBehaviour
{
    public GameObject RankObj;
    public UISprite RankIcon;
    public UILabel RankName;
    public UILabel RankLevel;

    public GameObject NewEquipTable;

    public GameObject ConfirmButton;
    public GameObject GoCustomButton;

    public UIGrid UnlockList;

    public GameObject UnlockSkillTemplate;
    public GameObject UnlockWeaponTemplate;
    public GameObject UnlockEquipTemplate;

    public GameObject EffectObj;
    public UITweener[] TweenEffects;

    private System.Collections.Generic.List<PvpSkill> UnlockedSkills = new System.Collections.Generic.List<PvpSkill>();
    private System.Collections.Generic.List<Weapon> UnlockedWeapons = new System.Collections.Generic.List<Weapon>();
    private System.Collections.Generic.List<Armor> UnlockedEquips = new System.Collections.Generic.List<Armor>();

    [HideInInspector]
    public static bool IsGoToCustomize = false;

    private bool mIsForCampain = false;//是否是關卡升級

    void Awake()
    {
        RankObj.SetActive(false);
        EffectObj.SetActive(false);

        // Both buttons share one handler, which tells them apart by the GameObject it receives.
        UIEventListener.Get(ConfirmButton).onClick += OnButtonClicked;

        if (GoCustomButton != null)
        {
            UIEventListener.Get(GoCustomButton).onClick += OnButtonClicked;
        }

        IsGoToCustomize = false;
    }

    public void OpenByLevelUp(int currentPVPLevel)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_EQUIPPED);

        mIsForCampain = false;
        gameObject.SetActive(true);

        int numOfNewUnlocks = 0;

        UserState r_userState = GameApp.GetInstance().GetUserState();
        // The rank list is indexed from zero while the level starts at 1, so level 1 reads entry
        // 0; currentPVPLevel must be at least 1.
        Rank r_rank = (Rank)r_userState.GetRankList()[currentPVPLevel- 1];
        RankObj.SetActive(true);
        RankIcon.spriteName = Rank.GetRankIconName(currentPVPLevel);
        RankLevel.text = Rank.GetRankLevelString(currentPVPLevel);
        RankName.text = LocalizationManager.GetInstance().GetString(r_rank.rankName);

        if (NewEquipTable != null)
        {
            NewEquipTable.SetActive(false);
        }

        // Removes every previous row at once, so a second opening starts with an empty grid.
        while (UnlockList.transform.childCount > 0)
        {
            DestroyImmediate(UnlockList.transform.GetChild(0).gameObject);
        }

        UnlockedSkills.Clear();

        PvpSkillManager r_skillManager = r_userState.GetPvpSkillManager();
        // Only entries whose unlock level equals currentPVPLevel exactly count, so entries from
        // lower levels are not listed again.
        foreach (Perk r_perk in r_skillManager.GetAllPerk())
        {
            if (r_perk.GetUnlockLevel() == currentPVPLevel)
            {
                UnlockedSkills.Add(r_perk);
                numOfNewUnlocks++;
            }
        }

        foreach (KillStreak r_killStreak in r_skillManager.GetAllKillStreak())
        {
            if (r_killStreak.GetUnlockLevel() == currentPVPLevel)
            {
                UnlockedSkills.Add(r_killStreak);
                numOfNewUnlocks++;
            }
        }

        UnlockedWeapons.Clear();
        foreach (Weapon r_weapon in r_userState.GetWeapons().Values)
        {
            if (r_weapon.UnlockPVPLevel == currentPVPLevel)
            {
                UnlockedWeapons.Add(r_weapon);
                numOfNewUnlocks++;
            }
        }

        UnlockedEquips.Clear();
        // Walks each armor slot below Weapon; weapons were collected in the loop above.
        for (int i = 0; i < (int)BodyType.Weapon; ++i)
        {
            foreach (Armor r_armor in r_userState.GetArmor()[(int)i])
            {
                if (r_armor.UnlockPVPLevel == currentPVPLevel)
                {
                    UnlockedEquips.Add(r_armor);
                    numOfNewUnlocks++;
                }
            }
        }

        if (numOfNewUnlocks > 0)
        {
            GenerateUnlockedContents();
        }
        else
        {
            // Nothing unlocked: in PVP mode this click just hides the page again.
            OnButtonClicked(ConfirmButton);
        }
    }

    /// <summary>
    /// 单人模式用
    /// </summary>
    public void OpenByStageClear(EDifficultMode diff, byte stage, byte subStage)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_EQUIPPED);

        mIsForCampain = true;
        gameObject.SetActive(true);

        int numOfNewUnlocks = 0;

        UserState r_userState = GameApp.GetInstance().GetUserState();

        RankObj.SetActive(false);

        if (NewEquipTable != null)
        {
            NewEquipTable.SetActive(true);
        }

        while (UnlockList.transform.childCount > 0)
        {
            DestroyImmediate(UnlockList.transform.GetChild(0).gameObject);
        }

        // Campaign mode lists no skills, only weapons and armor.
        UnlockedSkills.Clear();
        UnlockedWeapons.Clear();

        foreach (Weapon r_weapon in r_userState.GetWeapons().Values)
        {
            LevelID levelID = r_weapon.UnlockLevel;
            // All three fields of the unlock LevelID must match: difficulty, stage and sub-stage.
            if (levelID.Difficult == diff && levelID.StageID == stage && levelID.SubStageID == subStage)
            {
                UnlockedWeapons.Add(r_weapon);
                numOfNewUnlocks++;
            }
        }

        UnlockedEquips.Clear();
        for (int i = 0; i < (int)BodyType.Weapon; ++i)
        {
            foreach (Armor r_armor in r_userState.GetArmor()[i])
            {
                LevelID levelID = r_armor.UnlockLevel;
                if (levelID.Difficult == diff && levelID.StageID == stage && levelID.SubStageID == subStage)
                {
                    UnlockedEquips.Add(r_armor);
                    numOfNewUnlocks++;
                }
            }
        }

        if (numOfNewUnlocks > 0)
        {
            GenerateUnlockedContents();
        }
        else
        {
            // Nothing unlocked: in campaign mode this click exits the result page if one exists.
            OnButtonClicked(ConfirmButton);
        }
    }

    private void GenerateUnlockedContents()
    {
        for (int i = 0; i < UnlockedSkills.Count; ++i)
        {
            GameObject newUnlockSkill = Instantiate(UnlockSkillTemplate) as GameObject;
            // Rows are created in order of skills, then weapons, then armor; the index suffix
            // keeps names within a group distinct.
            newUnlockSkill.name += i.ToString();
            newUnlockSkill.transform.parent = UnlockList.transform;
            // Each row starts at zero and is placed by UnlockList.Reposition after all rows exist.
            newUnlockSkill.transform.localPosition = Vector3.zero;
            newUnlockSkill.transform.localRotation = Quaternion.identity;
            newUnlockSkill.transform.localScale = Vector3.one;

            UnlockContentScript r_unlockContent = newUnlockSkill.GetComponent<UnlockContentScript>();
            string skillType = string.Empty;
            // The type label comes from the skill's runtime type; a skill that is neither type
            // gets an empty label.
            if (UnlockedSkills[i] is Perk)
            {
                skillType = LocalizationManager.GetInstance().GetString("LOC_PERK");
            }
            else if (UnlockedSkills[i] is KillStreak)
            {
                skillType = LocalizationManager.GetInstance().GetString("LOC_KILL_STREAK");
            }
            r_unlockContent.Init(UnlockedSkills[i].GetIconName(), skillType, UnlockedSkills[i].GetName());
        }

        for (int i = 0; i < UnlockedWeapons.Count; ++i)
        {
            GameObject newUnlockWeapon = Instantiate(UnlockWeaponTemplate) as GameObject;
            newUnlockWeapon.name += i.ToString();
            newUnlockWeapon.transform.parent = UnlockList.transform;
            newUnlockWeapon.transform.localPosition = Vector3.zero;
            newUnlockWeapon.transform.localRotation = Quaternion.identity;
            newUnlockWeapon.transform.localScale = Vector3.one;

            string weaponType = LocalizationManager.GetInstance().GetString("LOC_STORE_WEAPON");
            newUnlockWeapon.GetComponent<UnlockContentScript>().Init(UIConstant.EQUIPS_ICON_STRING_PREFIX[(int)BodyType.Weapon] + UnlockedWeapons[i].GunID, weaponType, UnlockedWeapons[i].Info);
        }

        for (int i = 0; i < UnlockedEquips.Count; ++i)
        {
            GameObject newUnlockEquip = Instantiate(UnlockEquipTemplate) as GameObject;
            newUnlockEquip.name += i.ToString();
            newUnlockEquip.transform.parent = UnlockList.transform;
            newUnlockEquip.transform.localPosition = Vector3.zero;
            newUnlockEquip.transform.localRotation = Quaternion.identity;
            newUnlockEquip.transform.localScale = Vector3.one;

            string equipType = string.Empty;
            switch (UnlockedEquips[i].GetArmorType())
            {
                // Head, Body, Arm and Foot share one label and Bag has its own; any other type
                // leaves the label empty.
                case BodyType.Head:
                    equipType = LocalizationManager.GetInstance().GetString("LOC_STORE_SHIELD");
                    break;
                case BodyType.Body:
                    equipType = LocalizationManager.GetInstance().GetString("LOC_STORE_SHIELD");
                    break;
                case BodyType.Arm:
                    equipType = LocalizationManager.GetInstance().GetString("LOC_STORE_SHIELD");
                    break;
                case BodyType.Foot:
                    equipType = LocalizationManager.GetInstance().GetString("LOC_STORE_SHIELD");
                    break;
                case BodyType.Bag:
                    equipType = LocalizationManager.GetInstance().GetString("LOC_STORE_BAG");
                    break;
            }
            newUnlockEquip.GetComponent<UnlockContentScript>().Init(UIConstant.EQUIPS_ICON_STRING_PREFIX[(int)UnlockedEquips[i].GetArmorType()] + UnlockedEquips[i].GetArmorID(),
                                                                    equipType, UnlockedEquips[i].Name);
        }

        UnlockList.Reposition();

        EffectObj.SetActive(true);
        foreach (UITweener r_tweener in TweenEffects)
        {
            // Reset before PlayForward so the effect plays from its start on every opening.
            r_tweener.Reset();
            r_tweener.PlayForward();
        }
    }

    void OnButtonClicked(GameObject go)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

        if (go == ConfirmButton)
        {
            // In campaign mode Confirm leaves through ResultPageUI; in PVP mode it only hides this
            // page and its effect.
            if (mIsForCampain)
            {
                if (ResultPageUI.mInstance != null)
                    ResultPageUI.mInstance.Exit();
            }
            else
            {
                gameObject.SetActive(false);
                EffectObj.SetActive(false);
            }
        }
        else if (go == GoCustomButton)
        {
            // The flag is set before exiting, and the exit goes through the result page that
            // matches the mode.
            IsGoToCustomize = true;
            if (mIsForCampain)
            {
                if (ResultPageUI.mInstance != null)
                    ResultPageUI.mInstance.Exit();
            }
            else
            {
                if (PVPResultPageUI.mInstance != null)
                    PVPResultPageUI.mInstance.Exit();
            }
        }       
    }
}
