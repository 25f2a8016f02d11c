/*
 * Keeps the game's current language, the string table and the atlas-path table loaded for it, and
 * builds display text from localized templates. Setting currentLanguage calls LoadAtlas and
 * LoadLanguage, which read the matching language column of the LOCALIZATION_UI and
 * LOCALIZATION_ALL sheets into mAtlasPath and mDictionary. The GetString overloads all feed into
 * one method that looks a key up in mDictionary and fills @_NUM, @_STR and @[n] markers, and the
 * Player overload then fills name markers with team-coloured names. One shared instance from
 * GetInstance holds this state, so a language change is seen by every caller.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager {
    /// <summary>
    /// LocalizationManager的实例对象
    /// </summary>	
    private static LocalizationManager instance;

    /// <summary>
    /// 当前语言
    /// </summary>	
    private EUserLanguage mLanguage;
    /// <summary>
    /// 当前语言(属性)
    /// </summary>	
    public EUserLanguage currentLanguage
    {
        get { return mLanguage; }
        set
        {
            // A repeated value is ignored, except LANGUAGE_DEFAULT, which reloads every time it is
            // set.
            if (mLanguage != value || value == EUserLanguage.LANGUAGE_DEFAULT)
            {
                // Both loads run before the success check and replace mAtlasPath and mDictionary
                // as they go; mLanguage changes only if both report success, and every branch of
                // the shown loaders reports true.
                bool bAtlasRes = LoadAtlas(value);
                bool bLanguageRes = LoadLanguage(value);

                if (bLanguageRes && bAtlasRes != false)
                {
                    mLanguage = value;
                }
                else
                {
                    // Names the atlas when the atlas load failed, otherwise the language.
                    UnityEngine.Debug.LogError(!bAtlasRes ? "Can't load the Atlas " + value : "Can't load the language " + value);
                }
            }
        }
    }
    /// <summary>
    /// 当前语言文本的键值对
    /// </summary>	
    public Dictionary<string, string> mDictionary = new Dictionary<string, string>();
    /// <summary>
    /// 当前图集和当前图集路径的键值对
    /// </summary>	
    public Dictionary<string, string> mAtlasPath = new Dictionary<string, string>();

    /// <summary>
    /// LocalizationManager类的实例方法
    /// </summary>
    /// <returns>类的实例对象</returns>
    public static LocalizationManager GetInstance()
    {
        // Created on the first call; every later call returns the same object, so mDictionary and
        // mAtlasPath are shared by all users.
        if (instance == null)
        {
            instance = new LocalizationManager();
        }
        return instance;
    }

    /// <summary>
    /// 判断Key是否存在于对应的语言文件中
    /// </summary>
    /// <param name="key">要查找的key</param>
    /// <returns>返回对应key的值，如果找不到则返回key</returns>
    public string GetString(string key)
    {
        // Unused number slots pass 0 and unused text slots pass empty strings, so a marker the
        // caller gave no value for becomes "0" or disappears.
        return GetString(key, 0, 0, 0, string.Empty, string.Empty, string.Empty, string.Empty);
    }
    public string GetString(string key, int num)
    {
        return GetString(key, num, 0, 0, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, string str)
    {
        return GetString(key, 0, 0, 0, str, string.Empty, string.Empty, string.Empty);
    }
    public string GetString(string key, string str1, string str2) {
        return GetString(key, 0, 0, 0, string.Empty, str1, str2, string.Empty);
    }
    public string GetString(string key, string str, string str2, string str3) {
        return GetString(key, 0, 0, 0, str, str2, str3, string.Empty);
    }
    public string GetString(string key, string str, string str2, string str3, string str4) {
        return GetString(key, 0, 0, 0, str, str2, str3, str4);
    }

    public string GetString(string key, int num, int num1)
    {
        return GetString(key, num, num1, 0, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, int num1, int num2)
    {
        return GetString(key, num, num1, num2, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, string str1)
    {
        return GetString(key, num, 0, 0, str1, string.Empty, string.Empty, string.Empty);
    }
    public string GetString(string key, int num, int num1, int num2, string str, string str1, string str2, string str3)
    {
        string ret;
        mDictionary.TryGetValue(key, out ret);
        if (!string.IsNullOrEmpty(ret))
        {
            ret = ret.Replace("@_NUM0", num.ToString());
            ret = ret.Replace("@_NUM1", num1.ToString());
            ret = ret.Replace("@_NUM2", num2.ToString());


            ret = ret.Replace("@_STR0", str);
            ret = ret.Replace("@_STR1", str1);
            ret = ret.Replace("@_STR2", str2);
            ret = ret.Replace("@_STR3", str3);

            while (ret.Contains("@[n]"))
            {
                ret = ret.Replace("@[n]", "\n");
            }
            return ret;
        }
        return key;
    }
    public string GetString(string key, int num, int num1, int num2, string str, string str1, string str2, string str3, Player playerOne, Player playerTwo)
    {
        string ret = GetString(key, num, num1, num2, str, str1, str2, str3);
        if (!string.IsNullOrEmpty(ret))
        {
            string name = string.Empty;
            if (playerOne != null)
            {
                name = ModifyTeamNameColor(playerOne.GetName(), playerOne.Team, playerOne.GetSeatID());
            }
            ret = ret.Replace("@_NAME01", name);
            string nameTwo = string.Empty;
            if (playerTwo != null)
            {
                nameTwo = ModifyTeamNameColor(playerTwo.GetName(), playerTwo.Team, playerTwo.GetSeatID());
            }
            ret = ret.Replace("@_NAME02", nameTwo);
            return ret;
        }
        return key;
    }
    public string GetErrorCodeString(int errorCodeId)
    {
        string ret;
        string key = "LOC_ERROR_CODE_" + errorCodeId;
        mDictionary.TryGetValue(key, out ret);
        if (!string.IsNullOrEmpty(ret))
        {
            return ret;
        }
        return GetString("LOC_ERROR_CODE_DEFAULT", errorCodeId);

    }


    /// <summary>
    /// Replaces mAtlasPath with one language column of the LOCALIZATION_UI sheet; a language
    /// without its own case falls back to the English column and logs it. Its cases match those of
    /// LoadLanguage, so atlas paths and strings come from the same column.
    /// </summary>
    public bool LoadAtlas(EUserLanguage language)
    {
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.LOCALIZATION_LIST, DataSheetName.LOCALIZATION_UI);

        bool bIsLoadAtlasSucceed = false;

        switch (language)
        {
            case EUserLanguage.CHINESE_SIMPLIFIED:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Chinese);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.ENGLISH:
                mAtlasPath = table.ReadDictionary(DataLanguageName.English);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.FRENCH:
                mAtlasPath = table.ReadDictionary(DataLanguageName.French);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.GERMAN:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Germany);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.SPANISH:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Spanish);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.CHINESE_TRADITIONAL:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Chinese_T);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.KOREAN:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Korean);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.JAPANESE:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Japanese);
                bIsLoadAtlasSucceed = true;
                break;
            case EUserLanguage.RUSSIAN:
                mAtlasPath = table.ReadDictionary(DataLanguageName.Russian);
                bIsLoadAtlasSucceed = true;
                break;
            default:
                mAtlasPath = table.ReadDictionary(DataLanguageName.English);
                Debug.Log("The language is not found in the Atlas Table, use English instead.");
                bIsLoadAtlasSucceed = true;
                break;
        }

        return bIsLoadAtlasSucceed;
    }

    /// <summary>
    /// Replaces mDictionary with one language column of the LOCALIZATION_ALL sheet, the source for
    /// every GetString lookup; a language without its own case falls back to English.
    /// </summary>
    public bool LoadLanguage(EUserLanguage language)
    {
        bool bIsLoadLanguageSucceed = false;

        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.LOCALIZATION_LIST, DataSheetName.LOCALIZATION_ALL);

        switch (language)
        {
            case EUserLanguage.CHINESE_SIMPLIFIED:
                mDictionary = table.ReadDictionary(DataLanguageName.Chinese);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.ENGLISH:
                mDictionary = table.ReadDictionary(DataLanguageName.English);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.FRENCH:
                mDictionary = table.ReadDictionary(DataLanguageName.French);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.GERMAN:
                mDictionary = table.ReadDictionary(DataLanguageName.Germany);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.SPANISH:
                mDictionary = table.ReadDictionary(DataLanguageName.Spanish);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.KOREAN:
                mDictionary = table.ReadDictionary(DataLanguageName.Korean);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.CHINESE_TRADITIONAL:
                mDictionary = table.ReadDictionary(DataLanguageName.Chinese_T);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.JAPANESE:
                mDictionary = table.ReadDictionary(DataLanguageName.Japanese);
                bIsLoadLanguageSucceed = true;
                break;
            case EUserLanguage.RUSSIAN:
                mDictionary = table.ReadDictionary(DataLanguageName.Russian);
                bIsLoadLanguageSucceed = true;
                break;
            default:
                mDictionary = table.ReadDictionary(DataLanguageName.English);
                Debug.Log("The language is not found in the Localization Table, use English instead.");
                bIsLoadLanguageSucceed = true;
                break;
        }

        return bIsLoadLanguageSucceed;
    }
    /// <summary>
    /// In VS_FFA mode the colour comes from FFA_SEAT_COLOR_PREFIX indexed by seatID, so seatID must
    /// be a valid index there and the team is ignored. Otherwise Red and Blue get their team colour
    /// and any other team returns the name unmarked. The appended "[-]" ends the colour the prefix
    /// starts.
    /// </summary>
    public string ModifyTeamNameColor(string name, TeamName teamName, int seatID)
    {
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA)
        {

            return UIConstant.FFA_SEAT_COLOR_PREFIX[seatID] + name + "[-]";
        }
        if (teamName == TeamName.Red)
        {
            return UIConstant.COLOR_RED_TEAM_STRING + name + "[-]";
        }
        if (teamName == TeamName.Blue)
        {
            return UIConstant.COLOR_BLUE_TEAM_STRING + name + "[-]";
        }
        return name;

    }
}
