/*
 * Builds the battle UI when the scene starts: Start reuses the existing GameUIManager or adds one,
 * loads the HUD (passing HUDType 1 outside VS mode) and the radar, then moves the UI state to the
 * battle phase. Only after that does it set the static bInited flag, which Awake and OnDestroy
 * clear.
 */
using UnityEngine;

public class InGameUIScript : MonoBehaviour, UIMsgListener
{
	public static bool bInited = false;

	void Awake()
	{
		bInited = false;
	}

	void Start()
	{
		GameUIManager manager = GameUIManager.GetInstance();
		if (manager == null)
		{
			manager = gameObject.AddComponent<GameUIManager>();
		}
		GameUIBundle bundle = new GameUIBundle();
		if (!GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			bundle.Add("HUDType", 1);
		}
		manager.LoadUI(GameUIStatus.HUD, bundle);
		manager.LoadUI(GameUIStatus.UIRader);
		GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.Battle);
		bInited = true;
	}

	void OnDestroy()
	{
		bInited = false;
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		if (whichMsg.EventId == 39)
		{
			UIMsgBox.instance.CloseMessage();
			Application.LoadLevel("MainMenu");
		}
	}
}
