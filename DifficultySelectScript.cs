/*
 * Toggles the mission-select difficulty between mode 0 and mode 1 on each click. Only the icon for
 * the current mode is shown, with a label looked up by key. The change itself is handed to the
 * parent map panel, which writes it into the shared mission-select instance.
 */
using UnityEngine;

public class DifficultySelectScript : MonoBehaviour 
{
    public UILabel Label;
    public UISprite[] Icons;
    public MapPanelScript m_ParentMapPanel;

    void OnClick()
    {
        if (MissionSelectUIScript.m_Instance == null)
        {
            return;
        }

        // turn off all sprites
        foreach (UISprite sp in Icons)
        {
            sp.gameObject.SetActive(false);
        }

        // The current mode is read as an int from the shared instance, so from 0 the next mode is
        // 1, and from 1 it wraps back to 0.
        int difficultMode = (int)MissionSelectUIScript.m_Instance.m_difficultMode;
        int nextDifficultMode = (difficultMode + 1) % 2;
        
        // if difficult mode is allowable
        if (nextDifficultMode < Icons.Length)
        {
            Icons[nextDifficultMode].gameObject.SetActive(true);

            // modify text as well
            Label.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_" + (nextDifficultMode + 1).ToString());

            if(MissionSelectUIScript.m_Instance != null)
            {
                m_ParentMapPanel.ChangeDifficulty((EDifficultMode)nextDifficultMode);
            }
        }
    }

    void OnEnable()
    {
        // turn off all sprites
        foreach (UISprite sp in Icons)
        {
            sp.gameObject.SetActive(false);
        }

        if (MissionSelectUIScript.m_Instance != null)
        {
            int difficultMode = (int)MissionSelectUIScript.m_Instance.m_difficultMode;
            Icons[difficultMode].gameObject.SetActive(true);
            Label.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_" + (difficultMode + 1).ToString());
        }
    }
}
