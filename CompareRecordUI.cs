/*
 * Lets the player choose between the local record and the one from the server. Start fills the two
 * panels, and either button uploads the choice and clears the server copy held by the main menu.
 */
using UnityEngine;

public class CompareRecordUI : MonoBehaviour
{
	public static CompareRecordUI mInstance;

	public bool IsRegisted;
	public PlayerRecordDataInfo LocalRecord;
	public PlayerRecordDataInfo ServerRecord;
	public GameObject UseLocalButton;
	public GameObject UseServerButton;

	void Awake()
	{
		mInstance = this;
		// Both buttons share one handler, which tells them apart by the GameObject clicked.
		UIEventListener.Get(UseLocalButton).onClick += OnButtonClick;
		UIEventListener.Get(UseServerButton).onClick += OnButtonClick;
	}

	void Start()
	{
		LocalRecord.InitByUserState(GameApp.GetInstance().GetUserState());
		IRecordset record = MainMenuScript.mInstance.GetRecordFromServer();
		// The server panel is filled only when the main menu holds a server record.
		if (record != null)
		{
			ServerRecord.InitByRecordData(record.GetRecordData());
		}
	}

	void OnDestroy()
	{
		// Clears the static only if it still points to this object, so a newer instance is not
		// cleared.
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	private void OnButtonClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		if (go == UseServerButton)
		{
			// Only the server button loads the server record before the upload; otherwise the
			// local data is uploaded as it is.
			MainMenuScript.mInstance.ResetRecordFromServer();
		}
		UseLocalButton.SetActive(false);
		UseServerButton.SetActive(false);
		MainMenuScript.mInstance.bIsRegist = IsRegisted;
		MainMenuScript.mInstance.UpLoadData();
		MainMenuScript.mInstance.ClearRecordFromServer();
	}
}
