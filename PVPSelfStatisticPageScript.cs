/*
 * Shows the local player's post-match PVP summary: name, rank icon, an animated experience bar,
 * one row per category of experience earned, and a 3D avatar holding the first battle weapon.
 * Awake records the pre-match experience and rank, then adds the match's experience to the saved
 * user state and builds the avatar. The first OpenPage builds the rows, sets the target experience
 * and switches to the growing state. Update then advances the bar each frame through SetEXP, which
 * clamps to the target, raises the rank and opens the unlock page on level-up, and ends the
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPSelfStatisticPageScript : MonoBehaviour
{
    /// <summary>
    /// Values for mState; Update acts only on RESULT_STATE_TOTAL_EXP, so the initial -1 and the
    /// final state leave the bar still.
    /// </summary>
    const int RESULT_STATE_INIT = 0;
    const int RESULT_STATE_TOTAL_EXP = 1;
    const int RESULT_STATE_FINAL = 10;

    public UILabel PlayerName;

    public UISprite RankIcon;

    public UISprite RankIconEffect;

    public UILabel RankLevel;

    public UISprite EXPForward;

    public GameObject StatisticList;

    /// <summary>
    /// Vertical gap between statistic rows; with 65, the third row sits at y = -130.
    /// </summary>
    public float  StatisticSpace = 65;

    public GameObject StatisticItemTemplate;

    public UnlockListPageScript UnlockPage;

    private int mState = -1;
    private GameObject mModel;
    private Vector3 m_Pos;
    public UITexture Head;
    public UISprite HeadFrame;
    public GameObject NoScoreTip;
    public GameObject AvatarFrame;
    private Vector3 m_Rotation = new Vector3(0f, 128f, 0f);
    private Vector3 m_Scale = Vector3.one * 0.7f;
    private string mAnimationName;
    /// <summary>
    /// Seconds the full gain should take to fill: a gain of 500 gives mDeltaEXP = ceil(500 / 5) =
    /// 100 experience per second.
    /// </summary>
    private float mEXPGrowingTime = 5.0f;
    private int mCurrentEXP;
    private int mNewEXP;
    private int mDeltaEXP;
    private int mCurrentRank;
    private bool mHasLevelUp;
    private UserState mUserState;

    private LocalPlayer mPlayer;

    private bool mInited = false;
    
    /// <summary>
    /// Filled by CreateStatistics with the localization keys from column 1 of the PVP_EXP table,
    /// one per statistic slot.
    /// </summary>
    public static string[] PrivateInfoLocId;
    
    void Awake()
    {
        mPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        mUserState = GameApp.GetInstance().GetUserState();
        // Rank and experience are read before AddExp below, so the bar starts from the pre-match
        // value; mNewEXP grows to the target in CreateStatistics.
        mCurrentRank = mUserState.GetRank(mUserState.GetExp()).rankID;
        mCurrentEXP = mUserState.GetExp();
        mNewEXP = mCurrentEXP;
        mDeltaEXP = 0;

        PlayerName.text = mPlayer.GetName();
        // Passing false keeps this first draw from finishing the animation, since mCurrentEXP
        // already equals mNewEXP here.
        SetEXP(mCurrentEXP, false);
        RankIcon.spriteName = Rank.GetRankIconName(mCurrentRank);
        RankLevel.text = Rank.GetRankLevelString(mCurrentRank);

        mInited = false;

        UnlockPage.gameObject.SetActive(false);

        // Add Exp
        int exp = 0;
        // Only positive slots count, the same filter CreateStatistics uses for rows, so the saved
        // gain matches the rows shown (before capping).
        for (int iter = 0; iter < 32; iter++)
        {
            int info = mPlayer.VSStatistics.expList[iter];
            if (info > 0)
                exp += info;
        }
        // The stored experience now includes the gain, while mCurrentEXP keeps the old value for
        // the animation.
        mUserState.AddExp(exp);
        GameApp.GetInstance().Save();

        // update avatar
        short[] avatarToChange = new short[6];
        // The copy assumes the stored avatar has at most six entries; slot 5 is then replaced with
        // the first battle weapon's gun ID.
        short[] pvpAvatar = mUserState.GetAvatar();
        for ( int iter = 0; iter < pvpAvatar.Length; iter ++ )
        {
            avatarToChange[iter] = pvpAvatar[iter];
        }
        Weapon weapon = mUserState.GetBattleWeapons()[0];
        avatarToChange[5] = (short)weapon.GunID;
        ChangeAvatar(avatarToChange, false);
    }

    public void SetEXP(int exp, bool changeStateWhenFinish) 
    {
        float percent = 0f;
        List<Rank> rankList = mUserState.GetRankList();

        mCurrentEXP = exp;
        // Clamping keeps a large per-frame step from overshooting the target.
        mCurrentEXP = Mathf.Min(mCurrentEXP, mNewEXP);
        int rankID = mUserState.GetRank(mCurrentEXP).rankID;
        // update UISPrite here
        if (rankID > mCurrentRank)
        {
            mCurrentRank = rankID;
            UpdateRankIconEffect();

            mHasLevelUp = true;
            UnlockPage.OpenByLevelUp(mCurrentRank);
        }

        // At or past the last list index there is no next threshold, so the bar shows full.
        if (mCurrentRank >= rankList.Count)
            percent = 1.0f;
        else
        {
            int rankMinEXP = rankList[mCurrentRank - 1].exp;
            int rankMaxEXP = rankList[mCurrentRank].exp;
            // Fraction within the current rank: floor 1000, next threshold 2000 and current 1500
            // give 0.5.
            percent = (float)(mCurrentEXP - rankMinEXP) / (float)(rankMaxEXP - rankMinEXP);
        }
        EXPForward.fillAmount = percent;
        // Reaching the target sets the final state, which stops Update from growing the bar.
        if (changeStateWhenFinish && mCurrentEXP >= mNewEXP)
        {
            mState = RESULT_STATE_FINAL;

            // rankList[4].exp is also the cap CreateStatistics applies when DontMindIfRegisted is
            // false.
            if (!mUserState.DontMindIfRegisted() && mNewEXP >= rankList[4].exp)
                UIMsgBox.instance.ShowMessage(PVPResultPageUI.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_4"), (byte)8, (byte)23);
        }
    }
    
    private void GrowingEXP(int exp, float deltaTime)
    {
        // Rounding up moves the bar at least one point on any frame with positive time: 100 per
        // second over 0.016 s gives 1.6, so 2.
        int newEXP = mCurrentEXP + Mathf.CeilToInt(exp * deltaTime);
        SetEXP(newEXP, true);
    }
    
    private void UpdateRankIconEffect()
    {
        RankIcon.spriteName = Rank.GetRankIconName(mCurrentRank);
        RankLevel.text = Rank.GetRankLevelString(mCurrentRank);
        
        RankIconEffect.spriteName = RankIcon.spriteName;
        // Reset before PlayForward restarts both tweens from the beginning on every level-up.
        RankIconEffect.GetComponent<TweenAlpha>().Reset();
        RankIconEffect.GetComponent<TweenAlpha>().PlayForward();
        RankIconEffect.GetComponent<TweenScale>().Reset();
        RankIconEffect.GetComponent<TweenScale>().PlayForward();
    }
    
    private void CreateStatistics()
    {
        int totalCount = 0;

        GameDataTable dataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_EXP, DataSheetName.PVP_EXP);
        PrivateInfoLocId = new string[32];
        for (int iter = 0; iter < 32; iter++)
        {
            PrivateInfoLocId[iter] = dataTable.GetString(iter, 1);
        }

        for (int iter = 0; iter < 32; iter++)
        {
            int info = mPlayer.VSStatistics.expList[iter];
            if (info > 0)
            {
                // Rows stack downward in slot order with no gaps for skipped slots; each row's
                // value is also added to the target.
                GameObject itemObject = Instantiate(StatisticItemTemplate) as GameObject;
                itemObject.transform.parent = StatisticList.transform;
                itemObject.transform.localPosition = new Vector3(0, -totalCount * StatisticSpace, 0);
                itemObject.transform.localRotation = Quaternion.identity;
                itemObject.transform.localScale = Vector3.one;
                PVPSelfStatisticItem item = itemObject.GetComponent<PVPSelfStatisticItem>();
                item.Title.text = LocalizationManager.GetInstance().GetString(PrivateInfoLocId[iter]);
                item.Value.text = info.ToString();

                mNewEXP += info;
                totalCount++;
            }
        }

        // show tip to play pvp if we can't create any statistics
        if (totalCount == 0)
            NoScoreTip.SetActive(true);
        List<Rank> rankList = mUserState.GetRankList();
        // The target is capped at the last rank's threshold, or at rankList[4].exp when
        // DontMindIfRegisted is false.
        if (mUserState.DontMindIfRegisted())
        {
            mNewEXP = Mathf.Min(mNewEXP, rankList[rankList.Count - 1].exp);
        }
        else
        {
            mNewEXP = Mathf.Min(mNewEXP, rankList[4].exp);
        }

        // Rate per second for GrowingEXP, derived from the capped gain.
        mDeltaEXP = Mathf.CeilToInt((mNewEXP - mCurrentEXP) / mEXPGrowingTime);
        mState = RESULT_STATE_TOTAL_EXP;

        // Marks the rows as built, so later OpenPage calls reuse them instead of adding
        // duplicates.
        mInited = true;
        
        GameWorld.RefreshHeadFrame(HeadFrame);
    }
    
    // Update is called once per frame
    void Update()
    {
        switch (mState)
        {
            case RESULT_STATE_TOTAL_EXP:
                if (!UnlockPage.gameObject.activeSelf)
                    GrowingEXP(mDeltaEXP, RealTime.deltaTime);
                break;
            default:
                break;
        }
        
        // The head picture is refreshed every frame, whatever the state.
        SocialManager.UpdateHead(mPlayer.SocialPlayer, Head);
    }
    
    public void OpenPage()
    {
        gameObject.SetActive(true);
        if (!mInited)
        {
            CreateStatistics();
        }
        else
        {
            // The stored experience already includes the uncapped gain, so SetEXP clamps it to
            // mNewEXP, jumps the bar to the end and finishes.
            SetEXP(mUserState.GetExp(), true);
        }
    }

    public void ChangeAvatar(short[] avatar, bool isChangeWeapon)
    {
        // The previous model is destroyed first, so only one avatar is held at a time.
        ClearModels();
        Armor armor = GameApp.GetInstance().GetUserState().GetArmor((int)ArmorType.ARMOR_TYPE_FOOT, avatar[(int)AvatarIndex.FOOT_ARMOR]);
        bool isFootSkillFly = armor.GetSkill(SkillsType.FLY) > 0 ? true :  false;
        GameObject avatarObj = AvatarBuilder.GetInstance().CreateUIAvatar(avatar, true);
        avatarObj.transform.rotation = Quaternion.Euler(m_Rotation) ;

        // Spawn weapon object to player spawner
        Weapon weapon = GameApp.GetInstance().GetUserState().GetWeapons()[avatar[(int)AvatarIndex.WEAPON]];
        Transform attachWeaponPoint = avatarObj.transform.Find(BoneName.Weapon);
        // BowSword weapons attach to the left-hand bone instead.
        if (weapon.GetWeaponType() == WeaponType.BowSword)
        {
            attachWeaponPoint = avatarObj.transform.Find(BoneName.WeaponL);
        }
        // The gun ID is padded to two digits, so ID 7 loads the prefab ending in "07".
        string path = Global.WEAPON_PATH + "/" + Global.QUALITY_LEVEL_1 + "/" + Global.WEAPON_PREFIX + string.Format("{0:D2}", avatar[5]);
        Object weaponObject = Resources.Load(path);
        GameObject weaponObj = (GameObject)Instantiate(weaponObject); 
        weaponObj.transform.parent = attachWeaponPoint;
        weaponObj.transform.localPosition = Vector3.zero;
        weaponObj.transform.localRotation = Quaternion.identity;
        
        // Build weapon object and play animation
        weaponObj.AddComponent<MaterialChanger>();
        weaponObj.GetComponent<MaterialChanger>().SetMaterialInfo();
        // Double pistols get a second instance on the left bone, and both are passed to UIInit.
        if (weapon.GetWeaponType() != WeaponType.DoublePistol && weapon.GetWeaponType() != WeaponType.ChargeDoublePistol)
        {
            weapon.UIInit(weaponObj, null);
        }
        else
        {
            Transform attachWeaponPointL = avatarObj.transform.Find(BoneName.WeaponL);
            GameObject weaponObjL = (GameObject)Instantiate(weaponObject); 
            weaponObjL.transform.parent = attachWeaponPointL;
            weaponObjL.transform.localPosition = Vector3.zero;
            weaponObjL.transform.localRotation = Quaternion.identity;
            weaponObjL.AddComponent<MaterialChanger>();
            weaponObjL.GetComponent<MaterialChanger>().SetMaterialInfo();
            weapon.UIInit(weaponObj, weaponObjL);
        }

        // Animation init and set
        avatarObj.transform.localScale = m_Scale;
        // Loops the shop idle clips for four fixed weapon suffixes before the current weapon's
        // idle is set to loop and played.
        this.SetGameObject(avatarObj);

        mAnimationName = AnimationString.Shop + "_" + weapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
        avatarObj.animation[mAnimationName].wrapMode = WrapMode.Loop;
        avatarObj.animation.Play(mAnimationName);

        // Add avatar to container
        this.SetModel(avatarObj);
        avatarObj.transform.parent = AvatarFrame.transform;
        avatarObj.transform.localPosition = Vector3.zero;
        avatarObj.transform.localRotation = Quaternion.Euler(m_Rotation);
        avatarObj.transform.localScale = m_Scale;
    }
    
    public void SetGameObject(GameObject playerObj)
    {
        this.SetLowerBodyAnimation(playerObj, "assault");
        this.SetLowerBodyAnimation(playerObj, "RPG");
        this.SetLowerBodyAnimation(playerObj, "shotgun");
        this.SetLowerBodyAnimation(playerObj, "fist");
    }
    
    public void SetLowerBodyAnimation(GameObject playerObj, string weaponSuffix)
    {
        // Clips missing from this avatar are skipped, since the lookup returns null for unknown
        // names.
        if (playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle] != null)
            playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle].wrapMode = WrapMode.Loop;
    }
    
    public void ClearModels()
    {
        if (mModel != null)
        {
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
            // Replays the idle clip chosen in ChangeAvatar so the avatar animates again after
            // being shown.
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
};
