/*
 * Localizes the UILabel on the same GameObject by treating its text as "@"-separated pieces:
 * pieces starting with "#" are copied without the "#", the rest go through
 * LocalizationManager.GetString, and the results are joined. key keeps the raw text and value the
 * built text, so later calls can tell their own output from new text. OnEnable rebuilds after a
 * language change; Refresh and SetText build only text matching neither field.
 */
using System;
using UnityEngine;

public class UILocalizationX : MonoBehaviour {
    /// <summary>
    /// Language the label was last built in; only OnEnable updates it.
    /// </summary>
    private EUserLanguage mLanguage;
    private string key = string.Empty;
    private string value = string.Empty;
	/// <summary>
	/// Localize the widget on enable.
	/// </summary>

	void OnEnable ()
	{
        // Skipped when the label was already built for the current language, unless that language
        // is LANGUAGE_DEFAULT.
        if (mLanguage != LocalizationManager.GetInstance().currentLanguage || mLanguage == EUserLanguage.LANGUAGE_DEFAULT)
		{
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null)
			{
                // If the label still shows the stored raw or built text, it is reset to the raw
                // text and both fields are cleared, so the next check sees new text and rebuilds
                // it in the new language.
                if (lbl.text == key || lbl.text == value)
                {
                    lbl.text = key;
                    key = string.Empty;
                    value = string.Empty;
                }
                if (lbl.text != key && lbl.text != value)
                {
                    key = lbl.text;
                    // Example: "TITLE@#: @SCORE" splits into "TITLE", "#: " and "SCORE", giving
                    // the TITLE text, ": " and the SCORE text; empty pieces from doubled or edge
                    // "@" are skipped.
                    string[] keySplit = lbl.text.Split('@');
                    lbl.text = string.Empty;
                    foreach (string keyVar in keySplit)
                    {

                        if (keyVar.Length == 0) continue;
                        if (keyVar[0] != '#')
                        {
                            lbl.text += LocalizationManager.GetInstance().GetString(keyVar);
                        }
                        else
                        {
                            lbl.text += keyVar.Remove(0, 1);
                        }
                    }
                    mLanguage = LocalizationManager.GetInstance().currentLanguage;
                    value = lbl.text;
                }
                else {
                    lbl.text = value;
                }
			}
		}
	}

    public void Refresh()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null)
        {
            // Text equal to key or value is not rebuilt but set back to value, so Refresh does not
            // switch an already-built label to a new language.
            if (lbl.text != key && lbl.text != value)
            {
                key = lbl.text;
                string[] keySplit = lbl.text.Split('@');
                lbl.text = string.Empty;
                foreach (string keyVar in keySplit)
                {
                    if (keyVar.Length == 0) continue;

                    if (keyVar[0] != '#')
                    {
                        lbl.text += LocalizationManager.GetInstance().GetString(keyVar);
                    }
                    else
                    {
                        lbl.text += keyVar.Remove(0, 1);
                    }
                }
                value = lbl.text;
            }
            else {
                lbl.text = value;
            }
        }
    }

    public void SetText(string newText)
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null)
        {
            lbl.text = newText;
            // Passing the stored raw key shows the cached built text instead of looking it up
            // again.
            if (lbl.text != key && lbl.text != value)
            {
                key = lbl.text;
                string[] keySplit = lbl.text.Split('@');
                lbl.text = string.Empty;
                foreach (string keyVar in keySplit)
                {
                    if (keyVar.Length == 0) continue;

                    if (keyVar[0] != '#')
                    {
                        lbl.text += LocalizationManager.GetInstance().GetString(keyVar);
                    }
                    else
                    {
                        lbl.text += keyVar.Remove(0, 1);
                    }
                }
                value = lbl.text;
            }
            else
            {
                lbl.text = value;
            }
        }
    }
}
