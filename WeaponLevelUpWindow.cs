/*
 * Plays a timed level-up animation for a weapon. Init fills in the icon, the old and new levels
 * and the damage, fire rate and speed bars, then turns on Update. Update steps through four
 * states: a wait, the level-label move tween, blinking while the damage bar grows, and finally a
 * fade and enlargement of the inner ring. The confirm button plays a sound and destroys the
 * window, and a null weapon passed to Init destroys it at once.
 */
using UnityEngine;

public class WeaponLevelUpWindow : MonoBehaviour
{
    public UISprite WeaponIcon;
    public UISprite InnerRound;

    public TweenPosition LevelLabelMove;
    public UILabel OldLevelLabel;
    public UILabel NewLevelLabel;
    public TweenAlpha LevelUpBlinking;

    public UILabel DamageBaseLabel;
    public UILabel DamageUpLabel;
    public UISprite DamageBaseSprite;
    public UISprite DamageUpSprite;

    public UILabel FireRateBaseLabel;
    public UISprite FireRateBaseSprite;

    public UILabel SpeedBaseLabel;
    public UISprite SpeedBaseSprite;

    public GameObject ConfirmButton;

    /// <summary>
    /// These are the state indices, and Update switches on the same literal values 0 to 3.
    /// m_StateTime_1 to m_StateTime_3 are how many seconds states 0 to 2 last.
    /// </summary>
    private readonly int STATE_1 = 0;
    private readonly int STATE_2 = 1;
    private readonly int STATE_3 = 2;
    private readonly int STATE_4 = 3;
    private readonly float m_StateTime_1 = 1.5f;
    private readonly float m_StateTime_2 = 0.2f;
    private readonly float m_StateTime_3 = 1.0f;
    private readonly float m_StateTime_4 = 1f;
    private readonly float m_TotalIncreaseTime = 0.25f;

    private int mState;
    /// <summary>
    /// Each flag records that its state's one-time entry actions have run; the entry frame only
    /// sets the flag, and the timeout check starts on the next frame.
    /// </summary>
    private bool mState1_Entered;
    private bool mState2_Entered;
    private bool mState3_Entered;
    private bool mState4_Entered;

    private float m_Time;
    private float m_InceaseTime;

    private Weapon mTargetWeapon;
    private int mOldLevel = 1;
    private int mNewLevel = 1;
    private float mMaxDamage;
    private float mDeltaDamageFill = .1f;
    private float mMaxFireRate = 12f;      //射速分母
    private bool mNeedUpdate;
    private float mMaxSpeed = 2.0f;
    private float mMinSpeed = -2.0f;

    void Start()
    {
        // Resets to the first state with nothing entered; the animation still waits for Init to
        // set mNeedUpdate.
        m_Time = 0;
        mState = STATE_1;
        mState1_Entered = false;
        mState2_Entered = false;
        mState3_Entered = false;
        mState4_Entered = false;

        UIEventListener.Get(ConfirmButton).onClick += OnButtonClick;
    }

    public void Init(Weapon weapon, int oldLevel, int newLevel)
    {
        if (weapon != null)
        {
            mNeedUpdate = true;

            mTargetWeapon = weapon;
            mOldLevel = oldLevel;
            mNewLevel = newLevel;

            GameDataTable tableEquipmentWeapon = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);

            int targetWeaponID = weapon.GunID;
            WeaponIcon.spriteName = UIConstant.EQUIPS_ICON_STRING_PREFIX[(int)EquipmentType.WEAPON] + targetWeaponID;

            float oldDamage = weapon.GetDamageByLevel(oldLevel);
            float newDamage = weapon.GetDamageByLevel(newLevel);

            float baseFireRate = 1.0f;
            float baseSpeed = 0;

            // Finds the weapon's table row by ID to read fire rate and speed; if no row matches,
            // the defaults 1.0 and 0 are shown.
            for (int i = 0; i < tableEquipmentWeapon.Count - 1; i++)
            {
                int weaponID = tableEquipmentWeapon.GetInt(i, DataStructEquip.ID);
                if (weaponID == targetWeaponID)
                {
                    // The shown value is the reciprocal of the table entry: an entry of 0.1 gives
                    // 10.00, which fills 10/14 ≈ 0.71 of the bar.
                    baseFireRate = 1.0f / tableEquipmentWeapon.GetFloat(i, DataStructEquip.WEAPON_FIRE_RATE);
                    baseSpeed = tableEquipmentWeapon.GetFloat(i, DataStructEquip.WEAPON_SPEED);
                    break;
                }
            }

            mMaxDamage = weapon.GetDamageByLevel(Global.MAX_LEVEL_WEAPONW);
            mMaxFireRate = 14f;

            OldLevelLabel.text = oldLevel.ToString();
            NewLevelLabel.text = newLevel.ToString();

            // This is the fill per second that carries the damage bar from old to new damage over
            // m_TotalIncreaseTime. Example: old 100, new 130 and max 500 give 30/(0.25×500) =
            // 0.24, so 0.25 s adds 0.06 and the bar moves from 0.20 to 0.26.
            mDeltaDamageFill = (newDamage - oldDamage) / (m_TotalIncreaseTime * mMaxDamage);
            DamageBaseSprite.fillAmount = oldDamage / mMaxDamage;
            DamageUpSprite.fillAmount = DamageBaseSprite.fillAmount;
            DamageBaseLabel.text = Mathf.CeilToInt(oldDamage).ToString();
            // The gain is rounded up, so a gain of 30.2 shows as +31.
            DamageUpLabel.text = "+" + Mathf.CeilToInt((newDamage - oldDamage)).ToString();

            FireRateBaseSprite.fillAmount = baseFireRate / mMaxFireRate;
            FireRateBaseLabel.text = baseFireRate.ToString("#0.00");

            // Maps speed from the range -2..2 onto 0..1, so a speed of 1 fills (1+2)/4 = 0.75.
            SpeedBaseSprite.fillAmount = (baseSpeed - mMinSpeed) / (mMaxSpeed - mMinSpeed);
            SpeedBaseLabel.text = baseSpeed.ToString("#0.0");
        }
        else
        {
            DestroyImmediate(gameObject);
        }

    }

    void Update()
    {
        if (!mNeedUpdate) return;

        // RealTime.deltaTime is NGUI's frame time unaffected by Time.timeScale, so the animation
        // advances even while the game is paused. m_Time measures time in the current state and is
        // reset on each transition.
        m_Time += RealTime.deltaTime;

        switch (mState)
        {
            case 0:
                if (!mState1_Entered)
                {
                    mState1_Entered = true;
                }
                else
                {
                    if (m_Time >= m_StateTime_1)
                    {
                        mState = STATE_2;
                        m_Time = 0;
                    }
                }
                break;
            case 1:
                if (!mState2_Entered)
                {
                    mState2_Entered = true;
                    LevelLabelMove.PlayForward();
                }
                else
                {
                    if (m_Time >= m_StateTime_2)
                    {
                        mState = STATE_3;
                        m_Time = 0;
                    }
                }
                break;
            case 2:
                if (!mState3_Entered)
                {
                    mState3_Entered = true;
                    LevelUpBlinking.PlayForward();
                    DamageUpLabel.gameObject.SetActive(true);
                    m_InceaseTime = 0;
                }
                else
                {
                    // The bar grows only during the first 0.25 s of this state, while the state
                    // itself lasts until m_Time reaches 1 s.
                    m_InceaseTime += RealTime.deltaTime;
                    if (m_InceaseTime <= m_TotalIncreaseTime)
                    {
                        DamageUpSprite.fillAmount = DamageUpSprite.fillAmount + mDeltaDamageFill * RealTime.deltaTime;
                    }

                    if (m_Time >= m_StateTime_3)
                    {
                        mState = STATE_4;
                        m_Time = 0;
                    }
                }
                break;
            // The last state fades the inner ring to zero alpha while scaling it to twice its size
            // over 0.2 s, then does nothing more until the window is closed.
            case 3:
                if (!mState4_Entered)
                {
                    mState4_Entered = true;
                    TweenAlpha.Begin(InnerRound.gameObject, 0.2f, 0);
                    TweenScale.Begin(InnerRound.gameObject, 0.2f, Vector3.one * 2.0f);
                }
                break;
            default:
                break;
        }
    }

    private void OnButtonClick(GameObject go)
    {
        if (go == ConfirmButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            DestroyImmediate(gameObject);
        }
    }
}
