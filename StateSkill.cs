/*
 * Runs one HUD skill button, bound to an advanced skill or a SwVoid through SetSkillType plus
 * SetAdvancedSkill or SetSwVoid. OnClick fires the skill only after the cooldown, timed from
 * mStartTime, has passed; the frozen-aura skill is also gated by the player's last active skill.
 * Each frame Update rebuilds the effective cooldown from the base value and the speedup skill. It
 * drains the radial fill during the effect, refills it over the rest of the cooldown, and plays a
 * ready sound and tween once on completion. Silence disables the button.
 */
using UnityEngine;

public class StateSkill : MonoBehaviour {

	public enum EStateSkillType
	{
		SW_VOID,

		ADVANCED_SKILL
	};

	public UISprite m_Button;
	public UISprite m_Effect;

	//UI BG
	public UISprite m_SkillBackground;
	//technique bg
	public UISprite m_Background;

	public int SkillId;

	private EStateSkillType mSkillType;
	private AdvancedSkill mSkill;

	/// <summary>
	/// Starting far in the past makes the button ready at once; mStopTime marks when the current
	/// effect phase ended.
	/// </summary>
	private float mStartTime = -9999;
	private float mStopTime = -9999;
	/// <summary>
	/// Starting true means no ready effect plays before the first use; each click clears it.
	/// </summary>
	private bool mEffectPlayed = true;
	private SwVoid mSwVoid;

	private Player player;
	private UserState userState;

	private float mEffectTime;
	private float mOriginalCoolDownTime;
	private float mCoolDownTime;
	
	private string iconName;

	public void SetSkillType(EStateSkillType type)
	{
		mSkillType = type;
	}
	
	public void SetAdvancedSkill(AdvancedSkill skill)
	{
		mSkill = skill;
		iconName = mSkill.GetIconName();
		m_Button.spriteName = mSkill.GetIconName();
		m_SkillBackground.spriteName = mSkill.GetIconName();
	}

	public void SetSwVoid(SwVoid swVoid)
	{
		mSwVoid = swVoid;
		iconName = swVoid.GetIconName();
		m_Button.spriteName = iconName;
		m_SkillBackground.spriteName = iconName;
	}

	public void SetEffectTime(float time)
	{
		mEffectTime = time;
	}

	/// <summary>
	/// The base value is stored only once a player with skills exists, and a call made before that
	/// is dropped. Update derives the effective cooldown from it.
	/// </summary>
	public void SetCoolDownTime(float time)
	{
		if (player == null) player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if (player != null && player.GetSkills() != null)
		{
			mOriginalCoolDownTime = time;
		}
	}

	void Awake()
	{
		player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		userState = GameApp.GetInstance().GetUserState();
	}
	
	public void OnClick()
	{
		if (Time.time - mStartTime > mCoolDownTime)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
			
			// Frozen aura is refused when there is no player or no last active skill, when the
			// last was a SwVoid that is missing or not ready, or when the last active skill cannot
			// activate.
			if (mSkillType == EStateSkillType.ADVANCED_SKILL 
                && mSkill != null
            	&& mSkill.GetExternalId() == (int)Sw.EnhanceSkillConfig.SkillId.SKILL_FOZEN_AURA)
            {
            	//冰冻光环
            	//如果player为空
                //或者当前active技能是被动技能
                if(player==null || player.GetSkills().GetLastActiveSkillType() == PlayerSkill.ELastSkillType.NONE)
                {
                    return;
                }
                //或者当前active技能是插件
                //插件冷却中或者插件功能被关闭
                if(player.GetSkills().GetLastActiveSkillType() == PlayerSkill.ELastSkillType.SWVOID
                    && (player.mSwVoid == null
                        || !player.mSwVoid.IsReadyForActiveSkill())
                    )
                {
                    return;
                }
                //或者当前active技能为主动技能
                //主动技能当前不能被激活
                if(player.GetSkills().GetLastActiveSkillType() == PlayerSkill.ELastSkillType.ACTIVE_SKILL
                    && !player.GetSkills().GetLastSkillCanActive())
                {
                    return;
                }
            }

            // The timestamp is reset before activation, so both the cooldown and the fill restart
            // from this click.
            mStartTime = Time.time;
            mEffectPlayed = false;

			if (mSkillType == EStateSkillType.ADVANCED_SKILL 
                && mSkill != null)
            {
				mSkill.Active();
				// The cooldown comes from the skill's first trigger value.
				SetCoolDownTime(mSkill.GetOnTriggerValues()[0]);

				if (player != null)
				{
					player.TrySendPlayerSkillCheck(true, 1, mSkill.GetExternalId());
					player.GetSkills().PlayerUseActiveSkill();
				}
			}
			else if (mSkillType == EStateSkillType.SW_VOID)
			{
				if (mSwVoid != null 
                    && player != null)
				{
					mSwVoid.ActiveSkill();
					//这里设置为下一 插件CD的0是为了确保按钮抬起状态进行显示
					mSwVoid.InitSkillButton(this);
					player.GetSkills().PlayerUseActiveSkill();
				}
			}
		}
	}
	
	void Update()
	{
		if (player == null) player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

		if (player != null)
		{
			// For example, a base of 20 with a speedup of 0.25 gives 20 / 1.25 = 16 seconds.
			mCoolDownTime = mOriginalCoolDownTime / (1 + player.GetSkills().GetSkill(Sw.EnhanceSkillConfig.SkillsType.COOL_DOWN_SPEEDUP));

            if (player.GetSkills().HasSkill(Sw.EnhanceSkillConfig.SkillsType.SILENCE))
            {
                collider.enabled = false;
                m_Button.spriteName = "skill_disable";
                m_Button.fillAmount = 1;
            }
			else if (Time.time - mStartTime > mCoolDownTime && mCoolDownTime > mEffectTime)
			{
				collider.enabled = true;
				m_Button.spriteName = iconName;

				m_Button.fillAmount = 1;
				m_Background.fillAmount = 1;

				if (!mEffectPlayed)
				{
					mEffectPlayed = true;
					AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
					if (m_Effect.gameObject != null)
					{
						TweenScale scale = m_Effect.gameObject.GetComponent<TweenScale>();
						if (scale != null)
						{
							scale.gameObject.SetActive(true);
							scale.Reset();
							scale.PlayForward();
						}
						TweenAlpha alpha = m_Effect.gameObject.GetComponent<TweenAlpha>();
						if (alpha != null)
						{
							alpha.gameObject.SetActive(true);
							alpha.Reset();
							alpha.PlayForward();
						}
					}
				}
			}
			else
			{
				collider.enabled = false;
				m_Button.spriteName = iconName;
			
				if (Time.time - mStartTime < mEffectTime)
				{
					m_Button.invert = false;
					m_Background.invert = false;
					// For example, with an effect of 5 seconds and 2 seconds elapsed, the fill is
					// 1 − 2/5 = 0.6.
					m_Button.fillAmount = 1.0f - (Time.time - mStartTime) / mEffectTime;
					m_Background.fillAmount = m_Button.fillAmount;
				}
				else
				{
					m_Button.invert = true;
					m_Background.invert = true;
					// The end of the effect phase is recorded once per activation, because
					// mStartTime moves past mStopTime on each click.
					if (mStopTime < mStartTime)
					{
						mStopTime = Time.time;
					}
					
					if (mCoolDownTime > mEffectTime)
					{
						// For example, with a cooldown of 16, an effect of 5 and 3 seconds since
						// the stop, the fill is 3/11 ≈ 0.27.
						m_Button.fillAmount = (Time.time - mStopTime) / (mCoolDownTime - mEffectTime);
						m_Background.fillAmount = m_Button.fillAmount;
					}
					else
					{
						// When the cooldown is no longer than the effect, the button is ready as
						// soon as the effect ends.
						m_Button.fillAmount = 1;
						m_Background.fillAmount = m_Button.fillAmount;
						
						collider.enabled = true;
						if (!mEffectPlayed)
						{
							mEffectPlayed = true;
							AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
							if (m_Effect.gameObject != null)
							{
								TweenScale scale = m_Effect.gameObject.GetComponent<TweenScale>();
								if (scale != null)
								{
									scale.gameObject.SetActive(true);
									scale.Reset();
									scale.PlayForward();
								}
								TweenAlpha alpha = m_Effect.gameObject.GetComponent<TweenAlpha>();
								if (alpha != null)
								{
									alpha.gameObject.SetActive(true);
									alpha.Reset();
									alpha.PlayForward();
								}
							}
						}
					}
				}
			}
		}
	}

	public void Hide()
	{
		collider.enabled = false;
		m_Background.gameObject.SetActive(false);
		m_Button.gameObject.SetActive(false);
		m_SkillBackground.gameObject.SetActive (false);
	}

	public void Show()
	{
		collider.enabled = true;
		m_Background.gameObject.SetActive(true);
		m_Button.gameObject.SetActive(true);
		m_SkillBackground.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Moving both timestamps back makes every elapsed time read reduceTime larger, so the effect
	/// and refill phases both shorten.
	/// </summary>
	public void ReduceCoolDown(float reduceTime)
	{
		mStopTime -= reduceTime;
		mStartTime -= reduceTime;
	}
	
	/// <summary>
	/// Uses the same test as OnClick, so true means a click would activate the skill.
	/// </summary>
	public bool IsSkillCoolDown()
	{
		return Time.time - mStartTime > mCoolDownTime;
	}
}
