/*
 * Shows a language picker. Start marks the current language by hiding its button's OffSprite
 * child, wires all nine buttons to OnLanguageClick, and hides the Chinese button in the European
 * build. OnLanguageClick acts only when the chosen language differs from the stored one: it writes
 * the language to the user state, saves, notifies MissionManager and updates LocalizationManager.
 * Every click then destroys the message box and loads the MainMenu scene.
 */
using UnityEngine;

public class LanguagePageScript : MonoBehaviour
{
	public GameObject Chinese;
	public GameObject English;
    public GameObject French;
    public GameObject Germany;
	public GameObject Spanish;
	public GameObject Hongkong;
	public GameObject Korean;
	public GameObject Japanese;
	public GameObject Russian;
	
	// Use this for initialization
	void Start ()
	{
		// Read from LocalizationManager, while OnLanguageClick compares against the user state.
		// After a change the two agree, because the handler copies the state's value into the
		// manager.
		EUserLanguage language = LocalizationManager.GetInstance().currentLanguage;
	  	// The raw value 0 is also treated as English. A language that matches no branch leaves
	  	// every OffSprite showing.
	  	if((EUserLanguage.ENGLISH == language) ||(0==language))
		{
			English.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.CHINESE_SIMPLIFIED == language)
		{
			Chinese.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.FRENCH == language)
        {
            French.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.GERMAN == language)
		{
			Germany.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.SPANISH == language)
		{
			Spanish.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.CHINESE_TRADITIONAL == language)
		{
			Hongkong.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.KOREAN == language)
		{
			Korean.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.JAPANESE == language)
		{
			Japanese.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		else if(EUserLanguage.RUSSIAN == language)
		{
			Russian.transform.FindChild("OffSprite").gameObject.SetActive(false);
		}
		
	  	// Wired after the highlight is set. All nine buttons share one handler that matches the
	  	// sender against each field.
	  	UIEventListener.Get(Chinese).onClick += OnLanguageClick;
	  	UIEventListener.Get(English).onClick += OnLanguageClick;
        UIEventListener.Get(French).onClick += OnLanguageClick;
        UIEventListener.Get(Germany).onClick += OnLanguageClick;
		UIEventListener.Get(Spanish).onClick += OnLanguageClick;
		UIEventListener.Get(Hongkong).onClick += OnLanguageClick;
		UIEventListener.Get(Korean).onClick += OnLanguageClick;
		UIEventListener.Get(Japanese).onClick += OnLanguageClick;
        UIEventListener.Get(Russian).onClick += OnLanguageClick;

        // Only the simplified Chinese button is hidden in the European build; the Hongkong button
        // stays visible.
        if (AndroidConstant.version == AndroidConstant.Version.EUROPEAN)
        {
            Chinese.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	  	
	}
	
	public void OnLanguageClick(GameObject go)
	{
	  	// Read before any change, so clicking the language already in use skips the save and both
	  	// notifications.
	  	EUserLanguage oriLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
	  	UserState tmpState = GameApp.GetInstance().GetUserState();

        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

		if(go == Chinese)
		{
			if(oriLanguage != EUserLanguage.CHINESE_SIMPLIFIED)
			{
				// The state is set before Save so the new language is the one written.
				// OnLanguageChanged runs while LocalizationManager still holds the old language,
				// which is updated last from the state's getter.
				tmpState.SetUserLanguage(EUserLanguage.CHINESE_SIMPLIFIED);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if(go == English)
		{
			if(oriLanguage != EUserLanguage.ENGLISH)
			{
				tmpState.SetUserLanguage(EUserLanguage.ENGLISH);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if (go == French)
        {
            if (oriLanguage != EUserLanguage.FRENCH)
            {
                tmpState.SetUserLanguage(EUserLanguage.FRENCH);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
            }
        }
		else if (go == Germany)
		{
			if (oriLanguage != EUserLanguage.GERMAN)
			{
				tmpState.SetUserLanguage(EUserLanguage.GERMAN);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if(go == Spanish)
		{
			if(oriLanguage != EUserLanguage.SPANISH)
			{
				tmpState.SetUserLanguage(EUserLanguage.SPANISH);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if(go == Hongkong)
		{
			if(oriLanguage != EUserLanguage.CHINESE_TRADITIONAL)
			{
				tmpState.SetUserLanguage(EUserLanguage.CHINESE_TRADITIONAL);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if(go == Korean)
		{
			if(oriLanguage != EUserLanguage.KOREAN)
			{
				tmpState.SetUserLanguage(EUserLanguage.KOREAN);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if(go == Japanese)
		{
			if(oriLanguage != EUserLanguage.JAPANESE)
			{
				tmpState.SetUserLanguage(EUserLanguage.JAPANESE);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
			}
		}
		else if (go == Russian)
        {
            if (oriLanguage != EUserLanguage.RUSSIAN)
            {
                tmpState.SetUserLanguage(EUserLanguage.RUSSIAN);
				GameApp.GetInstance().Save();
				MissionManager.GetInstance().OnLanguageChanged();
				LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
            }
        }

        // 关掉MsgBox
        Destroy(UIMsgBox.instance.gameObject);
        // Loading MainMenu replaces the current scene, so its components are created again and
        // their Start methods read the updated currentLanguage.
        Application.LoadLevel("MainMenu");
	}
}
