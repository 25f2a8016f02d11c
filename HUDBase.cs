/*
 * Drives the in-battle heads-up display for the local player. Awake sets a static instance, and
 * OnInit reads an optional HUD type from the init bundle and loads a sub-UI for it. OnUIUpdate
 * runs each UI tick. It fetches the local player again while that is still null, then picks Hide,
 * HideWhenWaitingRebirth or Show from the player's state. It then refreshes the HP bar, and either
 * fills the vehicle energy bar while riding or toggles the get-on button when a rider is nearby.
 * The HP, vehicle and state checks all read the shared player field, so they do nothing until it
 * is set.
 */
using UnityEngine;

public class HUDBase : GameUI
{
    /// <summary>
    /// Key under which OnInit looks up the HUD type in the init bundle; the stored object is
    /// unboxed straight to HUDType.
    /// </summary>
    public const string BUNDLE_KEY_HUD_TYPE = "HUDType";

    public enum HUDType
    {
        None,
        Battle,
        CoopBattle,
        VSTDMBattle,
        VSKOHBattle,
        VSDominationBattle,
        VSCTFBattle,
        VSFFABattle,
        VSMutant
    }

    protected enum HUDState
    {
        None,
        Show,
        Hide,
    }

    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy; it points at whichever HUD woke last
    /// and is null after that one is destroyed.
    /// </summary>
    public static HUDBase instance = null;

	public GameObject m_StaticPanel;
    public SkillHUDManager m_SkillHUDManager;
    public KillStreakHUDManager m_KillStreakHUDManager;
    public JoystickManager m_JoystickManager;
    public BossStickManager m_BossStickmanager;
	public StateWeapon m_Weapon;
	public StateAim m_Aim;
	public StateItem m_StateItem;

    public GameObject VehicleBarObject;
    public UISprite VehicleEnergyBar;
    public UISprite EnergyHighlight;
    public Transform InitHighlightPos;
    public GameObject getOffVehicle;
    public GameObject PlayerHPObj;
    public UISprite m_PlayerHpSprite;
    public UISprite m_PlayerHpBackgroundSprite;
    public UISprite m_PlayerHpEffect;
    public UILabel m_PlayerHpLabel;
    public UILabel m_AverageFrameTimeLabel;
	
    protected HUDType mType = HUDType.None;
    /// <summary>
    /// Full width of the vehicle energy bar in UI units; it resets VehicleEnergyBar.width and sets
    /// how far the highlight slides as energy drains.
    /// </summary>
    protected int mVehicleBarMaxWidth = 240;
    protected float mLastUpdateAimTime = 0f;
    protected HUDState hudState = HUDState.None;
    protected Player player;
    /// <summary>
    /// Fraction of the whole bar the trailing HP effect drains per second; a drop from 1.0 to 0.4
    /// takes 0.6 / 0.3 = 2 seconds to catch up.
    /// </summary>
    private float mHpEffectSpeed = 0.3f;
    private long mPassedFrame = 0;
    private float mPassedTime = 0.0f;
    private float mLastUpdateFrameLabelTime = 0f;
    private float mUpdateFrameLabelTime = 0.5f;
    /// <summary>
    /// The get-off and get-on layouts share one button object, so each has its own local position
    /// here.
    /// </summary>
    private Vector3 getOffVehiclePosition = new Vector3(37.1f, 0, 0);
    private Vector3 getOnVehiclePosition = new Vector3(68.64f, -41.1f, 0);
	
	private void Awake()
	{
        // Registers the shared instance first so other scripts can reach the HUD as soon as it
        // wakes; the player may still be null here and is fetched again in OnUIUpdate.
        instance = this;
		CloseAll();
        mType = HUDType.None;
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        mPassedFrame = 0;
        mPassedTime = 0.0f;
        mLastUpdateFrameLabelTime = Time.time;
        if (m_AverageFrameTimeLabel != null)
        {
            m_AverageFrameTimeLabel.gameObject.SetActive(false);
        }
	}
	
    protected override void OnInit(GameUIBundle bundle)
    {
        base.OnInit(bundle);
        if (bundle != null)
        {
            // With no bundle or no key, mType stays None and no sub-UI is loaded.
            object hudTypeObj = bundle.Get(BUNDLE_KEY_HUD_TYPE);
            if (hudTypeObj != null)
            {
                // The unboxing cast throws if the stored object is not a HUDType.
                LoadHUD((HUDType)hudTypeObj);
            }
        }

        UIAtlasManager.UpdateMatInGame();
    }

    public void LoadHUD(HUDType type)
    {
        mType = type;
        // Only Battle loads a sub-UI; any other type just records mType for GetRunningHUDType.
        switch (type)
        {
            case HUDType.Battle:
                LoadSubUI(new BattleSubHUD());
                break;
        }
    }
    private void OnDestroy()
    {
        instance = null;
        Debug.Log("HUDManager destroy");
    }
	
	public void Invalidate()
	{
		// Clears the recorded type so GetRunningHUDType reports None.
		CloseAll();
        mType = HUDType.None;
	}


    protected override void OnUIUpdate()
    {
        // Fetched again on every tick until the world has a local player, because Awake can run
        // before one exists.
        if (player == null)
        {
            player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        }

        // Finish states take priority over rebirth states; the else chain runs exactly one of
        // Hide, HideWhenWaitingRebirth or Show, and it repeats every tick.
        if (InGameFinishState())
        {
            Hide();
        }
        else
        if (InWaitRebirthState())
        {
            HideWhenWaitingRebirth();
        }
        else
        {
            Show();
        }
        UpdatePlayerHP();
        if (player != null && player.mVehicle != null)
        {
            // While riding, the bar fills by remaining vehicle time; with a 240-wide bar and 25%
            // left, the highlight sits (1 - 0.25) * 240 = 180 units left of InitHighlightPos.
            float vehic = player.mVehicle.GetRemainTimePercentage();
            VehicleEnergyBar.fillAmount = vehic;
            EnergyHighlight.transform.localPosition = new Vector3(InitHighlightPos.localPosition.x - (1 - vehic) * mVehicleBarMaxWidth, 0, 0);
        }
        else if (player != null)
        {
            // Without a vehicle, the get-on button changes only on a transition: it is shown when
            // a neighbouring rider appears and hidden once none is near. Checking the button's
            // active state first avoids redoing the layout on every tick.
            if (!getOffVehicle.activeInHierarchy && (player as LocalPlayer).GetNeighborLongSwordRider() != null)
            {
                HideShowVehicleGetOn();
            }                
            else if (getOffVehicle.activeInHierarchy && (player as LocalPlayer).GetNeighborLongSwordRider() == null)
            {
                HideShowVehicleGetOn(false);
            }                        
        }
    }

    protected void CloseAll()
    {
    }

    protected override void OnShow()
    {
        // hudState only records the last OnShow/OnHide callback; the Show and Hide methods below
        // leave it unchanged.
        hudState = HUDState.Show;
    }
    protected override void OnHide()
    {
        hudState = HUDState.Hide;
    }

    public HUDType GetRunningHUDType()
    {
        return mType;
    }

	public void Hide()
	{
        // Hides the four combat controls; the static panel, HP bar and vehicle widgets keep their
        // state.
        m_SkillHUDManager.Hide();
        m_JoystickManager.Hide();
		m_Weapon.Hide();
		m_Aim.Hide();
	}
	
	public void Show()
	{
		m_SkillHUDManager.Show();
        m_JoystickManager.Show();
		m_Weapon.Show();
		m_Aim.Show();
	}

    public virtual void HideWhenWaitingRebirth()
    {
        // By default this hides the same four controls as Hide; it is virtual so a subclass can
        // choose differently.
        m_SkillHUDManager.Hide();
        m_JoystickManager.Hide();
        m_Weapon.Hide();
        m_Aim.Hide();
    }

    public bool InGameFinishState()
    {
        // A null player counts as not finished, so OnUIUpdate falls through to the rebirth check
        // and then Show.
        if (player != null)
            return player.State == Player.WIN_STATE || player.State == Player.LOSE_STATE;
        return false;
    }

    public bool InWaitRebirthState()
    {
        // Dead and both waiting-for-rebirth states count; returns false when there is no player.
        if (player != null)
            return player.State == Player.DEAD_STATE || player.State == Player.WAIT_REBIRTH_STATE
                || player.State == Player.WAIT_VS_REBIRTH_STATE;
        return false;
    }

    public void HideShowVehicleGetOff(bool activeButton = true)
    {
        // The buff strip moves down 35 units while the get-off button and vehicle bar are shown,
        // and returns to zero when they are hidden.
        if (activeButton)
        {
            StateBuff.mInstance.transform.localPosition = Vector3.down * 35;
        }
        else if (!activeButton)
        {
            StateBuff.mInstance.transform.localPosition = Vector3.zero;
        }
        // Get-off layout: the shared button is at normal scale and the get-off position, and the
        // energy bar width is reset to full.
        getOffVehicle.SetActive(activeButton);
        getOffVehicle.transform.localScale = Vector3.one;
        getOffVehicle.transform.localPosition = getOffVehiclePosition;
        VehicleBarObject.SetActive(activeButton);
        VehicleEnergyBar.width = mVehicleBarMaxWidth;
    }

    public void HideShowVehicleGetOn(bool activeButton = true)
    {
        // Get-on layout: the same button at double scale and the get-on position, with the buff
        // strip pushed down 100 units. The vehicle bar is always hidden here.
        if (activeButton)
        {
            StateBuff.mInstance.transform.localPosition = Vector3.down * 100;
        }
        else if (!activeButton)
        {
            StateBuff.mInstance.transform.localPosition = Vector3.zero;
        }
        getOffVehicle.SetActive(activeButton);
        getOffVehicle.transform.localScale = Vector3.one * 2;
        getOffVehicle.transform.localPosition = getOnVehiclePosition;
        VehicleBarObject.SetActive(false);
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public void ChangeBossControlHUD(byte[] bossSkills)
    {
        // Swaps the player joystick, skills, items, weapon and buff strip for the boss stick, and
        // switches the aim to a fixed crosshair.
        m_JoystickManager.gameObject.SetActive(false);
        m_BossStickmanager.gameObject.SetActive(true);
        m_SkillHUDManager.gameObject.SetActive(false);
        m_StateItem.gameObject.SetActive(false);
        m_Weapon.Hide();
        if (StateBuff.mInstance != null)
            StateBuff.mInstance.gameObject.SetActive(false);
        m_Aim.ChangeWeapon("front star9");
        // Entry i of bossSkills drives skill stick i, and entries beyond the stick count are
        // ignored. A zero byte hides that stick; any other value binds the skill with slot number
        // i + 1.
        for (int i = 0; i < bossSkills.Length; ++i)
        {
            if (i < m_BossStickmanager.m_SkillJoysticks.Length)
            {
                Debug.Log(bossSkills[i]);
                if (bossSkills[i] == (byte)0)
                {
                    m_BossStickmanager.m_SkillJoysticks[i].gameObject.SetActive(false);
                }
                else
                {
                    // A null player ends the whole method at the first nonzero skill, so later
                    // sticks keep their previous state.
                    if (player == null)
                        return;
                    m_BossStickmanager.m_SkillJoysticks[i].gameObject.SetActive(true);
                    m_BossStickmanager.m_SkillJoysticks[i].gameObject.GetComponent<SkillStick>().SetSkill(bossSkills[i], i + 1);
                    // Skills flagged as active buffs get a timer keyed by the player's BossIndex;
                    // the timer is cleared for all others.
                    if (MutantSkill.isActiveBuff(bossSkills[i]))
                    {
                        m_BossStickmanager.m_SkillJoysticks[i].gameObject.GetComponent<SkillStick>().SetTimer((byte)player.BossIndex);
                    }
                    else
                    {
                        m_BossStickmanager.m_SkillJoysticks[i].gameObject.GetComponent<SkillStick>().SetTimerNull();
                    }
                }

            }
        }
    }

    /// <summary>
    /// When both grids have children, the item grid and the kill-streak grid are laid out as one
    /// row centred on the origin. Otherwise whichever manager has content repositions its own grid.
    /// </summary>
    public void ItemBarReposition()
    {
        // set kill streak item 
        if (m_KillStreakHUDManager != null && m_KillStreakHUDManager.m_KillStreakGrid != null 
             && m_KillStreakHUDManager.m_KillStreakGrid.transform.childCount > 0)
        {
            // found kill streak item add to the item grid
            if (m_StateItem != null && m_StateItem.ItemsGrid != null 
                && m_StateItem.ItemsGrid.transform.childCount > 0)
            {
                // Example: 3 items and 2 streak items, each cell 60 wide, give widths 180 and 120.
                // The item grid moves to -300 / 2 + 30 = -120 and the streak grid to -120 + 180 +
                // 30 - 30 = 60, so the row spans -150 to 150.
                float itemWidth = m_StateItem.ItemsGrid.transform.childCount * m_StateItem.ItemsGrid.cellWidth;
                float streakItemWidth  =  m_KillStreakHUDManager.m_KillStreakGrid.transform.childCount 
					    * m_KillStreakHUDManager.m_KillStreakGrid.cellWidth;
                Vector3 itemsPos = m_StateItem.ItemsGrid.transform.localPosition;
                Vector3 streakItemsPos = m_KillStreakHUDManager.m_KillStreakGrid.transform.localPosition;
                
                m_StateItem.ItemsGrid.transform.localPosition 
                    = new Vector3(-(itemWidth + streakItemWidth) / 2.0f + m_StateItem.ItemsGrid.cellWidth / 2.0f, itemsPos.y, itemsPos.z);
                // Each grid is repositioned after its origin moves.
                m_StateItem.ItemsGrid.Reposition();
                m_KillStreakHUDManager.m_KillStreakGrid.transform.localPosition 
                    = new Vector3(
                          m_StateItem.ItemsGrid.transform.localPosition.x + itemWidth 
						  + m_StateItem.ItemsGrid.cellWidth / 2.0f - m_KillStreakHUDManager.m_KillStreakGrid.cellWidth / 2.0f,
                                  streakItemsPos.y, streakItemsPos.z);
                m_KillStreakHUDManager.m_KillStreakGrid.Reposition();

            }
            else // not found item, but found kill streak item
            {
                m_KillStreakHUDManager.Reposition();
            }
        }
        else if(m_StateItem != null) // not found kill streak item, show & reposition in the self grid
        {            
            m_StateItem.Reposition();
        }
    }

    protected void UpdatePlayerHP()
    {
        if (player != null)
        {
            // Fill fraction of current over max HP; 750 of 1000 gives 0.75.
            float hpPercent = (float)player.Hp / (float)player.MaxHp;
            m_PlayerHpSprite.fillAmount = hpPercent;
            // The numeric label is written only when this object is a HUDManager.
            if (m_PlayerHpLabel != null && this is HUDManager)
            {
                m_PlayerHpLabel.text = string.Format("{0:N0} / {1:N0}", player.Hp, player.MaxHp);
            }
            // hp change effect
            if (hpPercent < m_PlayerHpEffect.fillAmount)
            {
                m_PlayerHpEffect.fillAmount -= Time.deltaTime * mHpEffectSpeed;
            }
            else
            {
                m_PlayerHpEffect.fillAmount = hpPercent;
            }

            // change to red color if HP lower than 30%
            if (hpPercent < 0.3f)
            {
                // Strictly below 0.3 switches sprites, so exactly 30% stays on the normal set;
                // both branches reassign the sprites on every tick.
                m_PlayerHpSprite.spriteName = "bar_4_full";
                m_PlayerHpBackgroundSprite.spriteName = "bar_4_empty";
            }
            else
            {
                m_PlayerHpSprite.spriteName = "bar_3_full";
                m_PlayerHpBackgroundSprite.spriteName = "bar_3_empty";
            }
        }
    }
}
