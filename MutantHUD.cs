/*
 * Shows the boss's health bar, a countdown and a role message in the giant betrayal mode. Once a
 * local player exists, Reset fills the bar and switches the shared HUDBase controls between the
 * boss set and the normal set, depending on whether the local player is the boss. Each Update
 * reads the boss's remaining win time and health from GiantBetrayalModeLogic and moves a highlight
 * along the bar.
 */
using UnityEngine;

public class MutantHUD : MonoBehaviour {
	public static MutantHUD mInstance;
	public GameObject BossState;
	public UISprite BossProcess;
	public UISprite ProcessHighlight;
	public Transform InitHighlightPos;
	public UILabel Description;
	public UILabel CountDown;
	/// <summary>
	/// The highlight's travel width; at a fill of 0.75 the highlight sits 70 units left of its
	/// initial x.
	/// </summary>
	protected int mProcessBarMaxWidth = 280; 
	private bool mResetComplete = false;
	
	void Start() {
		mInstance = this;
		mResetComplete = false;
		
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			mResetComplete = true;
			
			Reset();
		}
	}
	
	void Update() {
		
		if(!mResetComplete)
		{
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
			{
				mResetComplete = true;
				
				Reset();
			}
		}
		
		GiantBetrayalModeLogic logic = GameApp.GetInstance().GetGameWorld().VsBattleLogic as GiantBetrayalModeLogic;
		
		// Without a boss, the countdown and the fill keep their last values, but the highlight
		// check below still runs.
		if(logic.GetPlayerBoss() != null)
		{			
			CountDown.text = GetRestToWinTime(logic.GetPlayerBossTimeToWin());		
			BossProcess.fillAmount = (float)logic.GetPlayerBoss().Hp / (float)logic.GetPlayerBoss().MaxHp;
		}
		
		// The highlight shows only when the fill is strictly between 0.01 and 0.99, so a full or
		// empty bar has none.
		if(BossProcess.fillAmount > (0.01f) && BossProcess.fillAmount < (0.99f))
		{
			if(!ProcessHighlight.gameObject.activeSelf)
			{
				ProcessHighlight.gameObject.SetActive(true);
			}
			
			ProcessHighlight.transform.localPosition = new Vector3(InitHighlightPos.localPosition.x - (1 - BossProcess.fillAmount) * mProcessBarMaxWidth, ProcessHighlight.transform.localPosition.y, 0);
		}
		else
		{
			if(ProcessHighlight.gameObject.activeSelf)
			{
				ProcessHighlight.gameObject.SetActive(false);	
			}
		}
	}

	void OnDestroy() {
		mInstance = null;
	}
	
	public void Reset()
	{
		BossProcess.fillAmount = 1;
		
		// The boss gets the boss stick and loses the joystick, skill, item, weapon and buff panels
		// and the BossState bar; other players get the reverse.
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().IsBoss)
		{
			Debug.Log("SHOW___IsBoss________________________");
			BossState.SetActive(false);
			HUDBase.instance.m_JoystickManager.gameObject.SetActive(false);
			HUDBase.instance.m_BossStickmanager.gameObject.SetActive(true);
			HUDBase.instance.m_SkillHUDManager.gameObject.SetActive(false);
		    HUDBase.instance.m_StateItem.gameObject.SetActive(false);
		    HUDBase.instance.m_Weapon.gameObject.SetActive(false);
			if(StateBuff.mInstance != null)
				StateBuff.mInstance.gameObject.SetActive(false);
			Description.text = LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD1");
		}
		else
		{
			Debug.Log("SHOW___IsPlayer________________________");
			BossState.SetActive(true);
			HUDBase.instance.m_JoystickManager.gameObject.SetActive(true);
			HUDBase.instance.m_BossStickmanager.gameObject.SetActive(false);
			HUDBase.instance.m_SkillHUDManager.gameObject.SetActive(true);
		    HUDBase.instance.m_StateItem.gameObject.SetActive(true);
		    HUDBase.instance.m_Weapon.gameObject.SetActive(true);
			if(StateBuff.mInstance != null)
				StateBuff.mInstance.gameObject.SetActive(true);
			Description.text = LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD2");
		}
		
		CountDown.text = GetRestToWinTime((GameApp.GetInstance().GetGameWorld().VsBattleLogic as GiantBetrayalModeLogic).GetPlayerBossWinTime());
	}
	
	public string GetRestToWinTime (float restSeconds) {
		string resttime = string.Empty;
		// Rounds up, so 61.2 seconds shows 01:02 and 0.5 shows 00:01; a value that still rounds
		// below zero gives --:--.
		int second = Mathf.CeilToInt(restSeconds);
		if(second < 0)	
			return "--:--";
	
		int min =  second / 60; 
		resttime += ((min < 10) ? "0" + min : min.ToString())+":";
	
		int sec = second % 60; 
		resttime += (sec < 10) ? "0" + sec : sec.ToString();
		return resttime;
	}
}
