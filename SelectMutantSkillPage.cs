/*
 * Runs the timed page where a boss player picks mutant skills into the EquipedSkills slots.
 * OpenPage empties the slots, starts a 20-second timer and builds one selection button per mutant
 * skill of the given boss index. Clicking a selection shows its text and tries to fill the first
 * empty slot. Clicking a slot while a selection is held places it there, swapping with any slot
 * already holding it. Equipped scores may total at most mMaxScore. When the timer is ready, Update
 * sends the slot skill IDs as four bytes and hides the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectMutantSkillPage : MonoBehaviour {

    public LoadoutSkillScript[] EquipedSkills;
    public UIGrid SkillSelectPanel;
    public GameObject SkillSelectionTemplate;
    public UILabel EquipedSkillScores;
    public UILabel SkillName;
    public UILabel SkillDescription;
    public GameObject ClearButton;

    /// <summary>
    /// Stays -1 until OpenPage sets it; only skills with this boss index get selection buttons.
    /// </summary>
    private int mBossIndex = -1;
    private int mMaxScore;
    private List<LoadoutSkillScript> mSkillSelections = new List<LoadoutSkillScript>();
    /// <summary>
    /// The selection button currently highlighted; cleared once it is placed in a slot.
    /// </summary>
    private LoadoutSkillScript mSelectedSelection = null;

    private Timer chooseSkillTimer = new Timer();

    void Awake()
    {
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            UIEventListener.Get(script.gameObject).onPress += OnButtonPressed;
            UIEventListener.Get(script.gameObject).onClick += OnButtonClick;
        }

        // ClearButton also gets the press handler, but OnButtonPressed only reacts to slot
        // objects, so its press changes nothing there.
        UIEventListener.Get(ClearButton.gameObject).onPress += OnButtonPressed;
        UIEventListener.Get(ClearButton.gameObject).onClick += OnButtonClick;
    }

    public void OpenPage(int bossIndex, int maxScore)
    {
        chooseSkillTimer.SetTimer(20, false);

        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            script.SetSkill(null);
            script.SetUnselected();
        }

        foreach (LoadoutSkillScript script in mSkillSelections)
        {
            DestroyImmediate(script.gameObject);
        }
        mSkillSelections.Clear();
        // Removes any children still under the panel; GetChild(0) is used because each
        // DestroyImmediate shrinks childCount at once.
        while (SkillSelectPanel.transform.childCount > 0)
        {
            DestroyImmediate(SkillSelectPanel.transform.GetChild(0).gameObject);
        }

        this.mBossIndex = bossIndex;
        this.mMaxScore = maxScore;
        EquipedSkillScores.text = "0/" + mMaxScore;

        mSelectedSelection = null;
        SkillName.text = string.Empty;
        SkillDescription.text = string.Empty;

        List<MutantSkill> skillList = GameApp.GetInstance().GetUserState().GetPvpSkillManager().GetAllMutantSkill();
        {
            foreach (MutantSkill skill in skillList)
            {
                if (skill.GetBossIndex() == mBossIndex)
                {
                    // The object name comes from the skill's order, and the score shown on LabelId
                    // is what counts toward mMaxScore.
                    string scriptName = "Selection" + skill.GetOrder();
                    GameObject newObj = Object.Instantiate(SkillSelectionTemplate) as GameObject;
                    newObj.name = scriptName;
                    newObj.transform.parent = SkillSelectPanel.transform;
                    newObj.transform.localPosition = Vector3.zero;
					newObj.transform.localRotation = Quaternion.identity;
					newObj.transform.localScale = Vector3.one;

                    LoadoutSkillScript tmpScript = newObj.GetComponent<LoadoutSkillScript>();
                    tmpScript.SetSkill(skill);
                    tmpScript.LabelId.gameObject.SetActive(true);
                    tmpScript.LabelId.text = skill.GetScore().ToString();

                    mSkillSelections.Add(tmpScript);

                    UIEventListener.Get(newObj).onClick += OnButtonClick;
                }
            }

            SkillSelectPanel.Reposition();
        }

    }

    void OnButtonPressed(GameObject go, bool isPress)
    {
        // Press highlights a slot and release unhighlights it; objects that are not slots fall
        // through unchanged.
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            if (go == script.gameObject)
            {
                if (isPress)
                {
                    script.SetSelected();
                }
                else
                {
                    script.SetUnselected();
                }
                return;
            }
        }
    }

    void OnButtonClick(GameObject go)
    {
        if (go == ClearButton)
        {
            ClearSelections();
            return;
        }

        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            if (go == script.gameObject)
            {
                if (mSelectedSelection != null)
                {
                    int fromScore = 0; int toScore = 0;
                    // An empty slot contributes 0 to the score being replaced.
                    if (script.Skill == null)
                    {
                        fromScore = 0;
                    }
                    else
                    {
                        fromScore = (script.Skill as MutantSkill).GetScore();
                    }
                    toScore = (mSelectedSelection.Skill as MutantSkill).GetScore();

                    // Example: 5 equipped of max 8, replacing a 2 with a 4 gives 5 - 2 + 4 = 7,
                    // which fits. If another slot already holds the selected skill, the move is
                    // only a swap and the total stays the same, so it is allowed whatever the
                    // score.
                    bool isScoreFit = isTempScoreLegal(toScore, fromScore) || System.Array.Exists(EquipedSkills, s => s != script && s.Skill == mSelectedSelection.Skill);
                    if (isScoreFit)
                    {
                        foreach (LoadoutSkillScript otherSkill in EquipedSkills)
                        {
                            // The other slot takes this slot's old skill, possibly null, so the
                            // same skill never sits in two slots.
                            if (otherSkill != script && otherSkill.Skill == mSelectedSelection.Skill)
                            {
                                otherSkill.SetSkill(script.Skill);
                                break;
                            }
                        }

                        script.SetSkill(mSelectedSelection.Skill);
                        mSelectedSelection.SetUnselected();
                        mSelectedSelection = null;

                        RefreshEquipedSelections();
                    }
                    else
                    {
                        // Shows a localized tip when the placement would push the equipped score
                        // above mMaxScore.
                        UserStateHUD.GetInstance().InfoBox.SetPrivateAchieveWithoutNum(LocalizationManager.GetInstance().GetString("TIPS_UPDATE11_13"));
                    }
                }
                return;
            }
        }

        foreach (LoadoutSkillScript stateSkill in mSkillSelections)
        {
            if (go == stateSkill.gameObject)
            {
                if (mSelectedSelection != null)
                {
                    mSelectedSelection.SetUnselected();
                }

                mSelectedSelection = stateSkill;
                mSelectedSelection.SetSelected();

                MutantSkill skill = stateSkill.Skill as MutantSkill;
                SkillName.text = LocalizationManager.GetInstance().GetString(skill.GetName());
                SkillDescription.text = LocalizationManager.GetInstance().GetString(skill.GetDescription());

                // Selecting also equips into a free slot when possible, then the frames and score
                // label are refreshed.
                TryEquipNewSkill();

                RefreshEquipedSelections();
            }
        }
    }

    void ClearSelections()
    {
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            if (script.Skill != null)
            {
                script.SetSkill(null);
                script.SetUnselected();
            }
        }
        RefreshEquipedSelections();
    }

    /// <summary>
    /// Frames are all hidden first because GetScoreEquiped turns on the frame of each equipped
    /// selection; reversing the order would leave stale frames showing.
    /// </summary>
    void RefreshEquipedSelections()
    {
        foreach (LoadoutSkillScript script in mSkillSelections)
        {
            script.EquipedFrame.gameObject.SetActive(false);
        }

        EquipedSkillScores.text = GetScoreEquiped() + "/" + mMaxScore;
    }

    /// <summary>
    /// Sums the scores of filled slots and, as a side effect, shows the equipped frame on the
    /// matching selection button.
    /// </summary>
    int GetScoreEquiped()
    {
        int res = 0;
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            if (script.Skill != null)
            {
                res += (script.Skill as MutantSkill).GetScore();
                foreach (LoadoutSkillScript sample in mSkillSelections)
                {
                    if (script.Skill == sample.Skill)
                    {
                        sample.EquipedFrame.gameObject.SetActive(true);
                        break;
                    }
                }

            }
        }
        return res;
    }

    void TryEquipNewSkill()
    {
        LoadoutSkillScript emptyScript = null;
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            // Already equipped in some slot: nothing changes and no tip is shown.
            if (script.Skill == mSelectedSelection.Skill)
            {
                return;
            }

            if (script.isEmpty() == true && emptyScript == null)
            {
                emptyScript = script;
            }
        }

        // Equips into the first empty slot only if the added score fits; with no empty slot or too
        // high a score the tip is shown instead.
        if (emptyScript != null && mSelectedSelection.Skill != null && isTempScoreLegal((mSelectedSelection.Skill as MutantSkill).GetScore(), 0))
        {
            emptyScript.SetSkill(mSelectedSelection.Skill);
        }
        else
        {
            UserStateHUD.GetInstance().InfoBox.SetPrivateAchieveWithoutNum(LocalizationManager.GetInstance().GetString("TIPS_UPDATE11_13"));
        }
    }

    /// <summary>
    /// Slot order becomes byte order; empty slots write 0, and slots beyond the fourth still
    /// advance cursor but are not written.
    /// </summary>
    public byte[] GetSelectedSkills()
    {
        byte[] data = new byte[4];
        int cursor = 0;
        foreach (LoadoutSkillScript script in EquipedSkills)
        {
            if (cursor < data.Length)
            {
                if (script.Skill != null)
                {
                    // The cast keeps only the low eight bits of the skill ID.
                    data[cursor] = (byte)script.Skill.GetId();
                }
                else
                {
                    data[cursor] = (byte)0;
                }
            }
            ++cursor;
        }
        return data;
    }

    void Update()
    {
        // Deactivating the page stops further Update calls, so the request is not sent again while
        // the page is inactive.
        if (chooseSkillTimer.Ready())
        {
            PlayerBossChooseSkillRequest request = new PlayerBossChooseSkillRequest(GetSelectedSkills());
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);

            this.gameObject.SetActive(false);
        }
    }

    public float GetChooseSkillRestTime()
    {
        return chooseSkillTimer.GetInterval() - chooseSkillTimer.GetTimeSpan();
    }

    public float GetChooseSkillSpanTime()
    {
        return chooseSkillTimer.GetTimeSpan();
    }

    bool isScoreLegal()
    {
        if (GetScoreEquiped() >= mMaxScore)
        {
            return false;
        }
        return true;
    }

    bool isTempScoreLegal(int newScore, int oldScore)
    {
        // Projected total after replacing a skill worth oldScore with one worth newScore; a total
        // equal to mMaxScore is still legal.
        if (GetScoreEquiped() - oldScore + newScore > mMaxScore)
        {
            return false;
        }
        return true;
    }
}
