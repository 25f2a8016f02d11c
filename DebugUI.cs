/*
 * Drives a debug overlay of NGUI labels that Awake finds by fixed paths under this object's
 * hierarchy. Update does nothing unless Global.ENABLE_DEBUG_UI is set. When it is set, Update
 * gathers frame-rate samples every frame but writes label text only on periodic ticks, pulling
 * difficulty, mission and local-player stats from GameApp, MissionManager and TimeManager. Only
 * labels whose objects are active are touched. SetProtocol lets other code post a line of text
 * that the tick clears after ten seconds.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour 
{
	/// <summary>
	/// Built once when the class is first used, from the screen size at that moment, for example
	/// 1280X720 followed by a space.
	/// </summary>
	public static string selectResolution = Screen.width + "X" + Screen.height + " ";

	public static DebugUI mInstance;

	private float mLastUpdateTime;
	
	public UILabel m_FPS;
	/// <summary>
	/// Each frame adds one sample to accum and frames; every updateInterval seconds fpsStr becomes
	/// their mean and both counters restart.
	/// </summary>
	protected float updateInterval = 2.0f;
	protected float frames = 0.0f;
	/// <summary>
	/// Starts at zero, so the very first measured frame produces an fpsStr from that single sample.
	/// </summary>
	protected float timeLeft;
	protected string fpsStr;
	protected float accum = 0.0f;

	public UILabel m_Memory;

	public UILabel m_Protocol;
	protected float lastProtocolTime = 0;
	protected float protocolDisappearTime = 10.0f;

	public UILabel m_NetworkTime;

	public UILabel m_ActionCounter;

	public UILabel m_EnemyKilledCounter;

	public UILabel m_RunDistance;

	public UILabel m_Precision;

	public UILabel m_Difficulty;

	public UILabel m_Damage;

	// Use this for initialization
	void Awake()
	{
		mInstance = this;

		// Every path must exist, because a missing child makes Find return null and the chained
		// .gameObject then throws.
		m_FPS = gameObject.transform.Find("Camera/Anchor/Panel/Global/Label - FPS").gameObject.GetComponent<UILabel>();
		m_Memory = gameObject.transform.Find("Camera/Anchor/Panel/Global/Label - Memory").gameObject.GetComponent<UILabel>();
		m_Protocol = gameObject.transform.Find("Camera/Anchor/Panel/Global/Label - Protocol").gameObject.GetComponent<UILabel>();
		m_NetworkTime = gameObject.transform.Find("Camera/Anchor/Panel/Global/Label - NetworkTime").gameObject.GetComponent<UILabel>();

		m_Damage = gameObject.transform.Find("Camera/Anchor/Panel/Global/Label - Damage").gameObject.GetComponent<UILabel>();

		m_Difficulty = gameObject.transform.Find("Camera/Anchor/Panel/Mission/Label - Difficulty").gameObject.GetComponent<UILabel>();
		m_EnemyKilledCounter = gameObject.transform.Find("Camera/Anchor/Panel/Mission/Label - EnemyKilled").gameObject.GetComponent<UILabel>();
		m_ActionCounter = gameObject.transform.Find("Camera/Anchor/Panel/Mission/Label - NextAction").gameObject.GetComponent<UILabel>();
		m_Precision = gameObject.transform.Find("Camera/Anchor/Panel/Mission/Label - Precision").gameObject.GetComponent<UILabel>();
		m_RunDistance = gameObject.transform.Find("Camera/Anchor/Panel/Mission/Label - RunDistance").gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!Global.ENABLE_DEBUG_UI) return;
		
		// 统计FPS
		if (m_FPS != null && m_FPS.gameObject.activeSelf)
		{
			timeLeft -= Time.deltaTime;
			// Each sample is timeScale divided by the frame time, for example frames of 1/60 s at
			// timeScale 1 each add 60, giving a mean of 60.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			if( timeLeft <= 0.0 )
			{
				fpsStr = "FPS: " + ( accum / frames ).ToString();
				
				frames = 0;
				accum = 0.0f;
				timeLeft = updateInterval;
			}		
		}

		// Labels refresh at most five times a second, while the sampling above runs every frame.
		if (Time.time - mLastUpdateTime > 0.2f)
		{
			mLastUpdateTime = Time.time;
			if (m_FPS != null && m_FPS.gameObject.activeSelf)
			{
				m_FPS.text = fpsStr;
			}

			if (m_Memory != null && m_Memory.gameObject.activeSelf)
			{

			}

			// Expiry is checked only on these ticks, so text set at t=3 clears on the first tick
			// after t=13.
			if (m_Protocol != null && m_Protocol.gameObject.activeSelf && Time.time - lastProtocolTime > protocolDisappearTime)
			{
				m_Protocol.text = string.Empty;
			}

			if (m_NetworkTime != null && m_NetworkTime.gameObject.activeSelf && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				m_NetworkTime.text = "NetWorkTime: " + TimeManager.GetInstance().NetworkTime;
			}

			if (m_Difficulty != null && m_Difficulty.gameObject.activeSelf)
			{
				GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
				if (gameWorld != null)
				{
					m_Difficulty.text = "Difficulty: " + gameWorld.DifficultyLevel;
				}
			}

			if (m_ActionCounter != null && m_ActionCounter.gameObject.activeSelf && MissionManager.GetInstance().IsInited())
			{
				Mission mission = MissionManager.GetInstance().GetCurrentStageMission(0);
				if (mission != null)
				{
					m_ActionCounter.text = "NextAction: " + mission.ActionCounter;
				}
			}

			if ((m_EnemyKilledCounter != null && m_EnemyKilledCounter.gameObject.activeSelf) ||
			    m_RunDistance.gameObject.activeSelf ||
			    m_Precision.gameObject.activeSelf)
			{
				GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
				if (gameWorld != null)
				{
					LocalPlayer player = gameWorld.GetLocalPlayer();
					if (player != null)
					{
						// 显示怪物总数
						if (m_EnemyKilledCounter.gameObject.activeSelf)
						{
							m_EnemyKilledCounter.text = "EnemyKilled: " + player.Kills;
						}
						
						// 冲刺距离
						if (m_RunDistance.gameObject.activeSelf)
						{
							m_RunDistance.text = "RunDistance: " + string.Format("{0:f2}", player.GetTotalMoveDistance());
						}
						
						// 命中率
						if (m_Precision.gameObject.activeSelf)
						{
							// Two-decimal hit rate, for example 40 hits from 50 attacks gives
							// 80.00%; zero attacks shows 0.00% instead of dividing by zero.
							m_Precision.text = "Precision: " + string.Format("{0:f2}%", (player.GetAttackCount() <= 0) ? 0 : player.GetHitEnemyCount() * 100f / player.GetAttackCount());
						}
					}
				}
			}

			if (m_Damage != null && m_Damage.gameObject.activeSelf)
			{
				GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
				if (gameWorld != null)
				{
					LocalPlayer player = gameWorld.GetLocalPlayer();
					if (player != null)
					{
						Weapon weapon = player.GetWeapon();
						if (weapon != null)
						{
							m_Damage.text = weapon.Name + ": " + weapon.Damage;
						}
					}
				}
			}
		}
	}

	public void SetProtocol(string url)
	{
		if (!Global.ENABLE_DEBUG_UI) return;

		// The time is recorded even while the label is hidden, so expiry counts from the latest
		// call.
		lastProtocolTime = Time.time;
		if (m_Protocol != null && m_Protocol.gameObject.activeSelf)
		{
			m_Protocol.text = url;
		}
	}

	private void OnClickTestButton1(GameObject go)
	{
	}

	void OnGUI()
	{
		if (Global.ENABLE_DEBUG_UI)
		{
		}
	}
}
