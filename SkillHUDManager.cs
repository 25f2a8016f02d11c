/*
 * Drives the row of skill buttons in m_SkillList for the local player. Awake, or Update if the
 * player does not exist yet, calls RefreshSkillButtons, which hides every button and lets the
 * player, and its mSwVoid if present, activate and set up the ones it uses. Hide, Show, the
 * cooldown check and cooldown reduction then act only on active buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillHUDManager : MonoBehaviour {

    public List<StateSkill> m_SkillList;
	private Player player;
	private UserState userState;

	// Use this for initialization
	void Awake () {
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        userState = GameApp.GetInstance().GetUserState();

		if(player != null) {
			RefreshSkillButtons();
		}
	}
	// Update is called once per frame
	void Update () {
        if (player == null)
        {
            player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (player != null)
            {
                RefreshSkillButtons();
            }
        }
    }
	
	public void RefreshSkillButtons() {
        foreach (StateSkill script in m_SkillList)
        {
            script.gameObject.SetActive(false);
        }

        if (player == null)
        {
            player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        }

        if (player != null)
        {
            // count is 1 only if mSwVoid left slot 0 active, and is handed to
            // player.InitSkillButton along with the list.
            int count = 0;
            if(player.mSwVoid != null){
                player.mSwVoid.InitSkillButton(m_SkillList[0]);
                if(m_SkillList[0].gameObject.activeSelf){
                    count++;
                }
            }
            player.InitSkillButton(m_SkillList, count);
           
        }
	}

	public void Hide() {
        foreach (StateSkill script in m_SkillList)
        {
            if (script.gameObject.activeSelf)
            {
                script.Hide();
            }
        }
	}

	public void Show() {
		// Skipped for a boss player, so buttons hidden earlier stay hidden.
		if(player != null && player.IsBoss) return;
        foreach (StateSkill script in m_SkillList)
        {
            if (script.gameObject.activeSelf)
            {
                script.Show();
            }
        }
	}

	public bool IsAllSkillNotCoolDown()
	{
        bool result = true;
        bool isEmpty = true;
        foreach (StateSkill script in m_SkillList)
        {
            if (script.gameObject.activeSelf)
            {
                result = result && !script.IsSkillCoolDown();
                isEmpty = false;
            }
        }

        // Needs at least one active button: with none active, isEmpty stays true and the result is
        // false even though nothing is cooling down.
        return result && !isEmpty;
	}

	public void ReduceCoolDown(float reduceTime)
	{
        foreach (StateSkill script in m_SkillList)
        {
            if (script.gameObject.activeSelf)
            {
                script.ReduceCoolDown(reduceTime);
            }
        }
	}
}
