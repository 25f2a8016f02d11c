/*
 * Keeps the HUD row of kill-streak buttons: once the local player exists it clears the grid and
 * sends a KillStreakGetRequest, and AddSkill creates one button from a template per distinct skill
 * external ID. mSkillList tracks the created buttons, RemoveSkill destroys one, and both paths ask
 * HUDBase to reposition the item bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillStreakHUDManager : MonoBehaviour {

	public GameObject m_KillStreakTemplete;
	public UIGrid m_KillStreakGrid;

	private Player mLocalPlayer;
	private UserState mUserState;

	private List<StateKillStreak> mSkillList = new List<StateKillStreak>();
	
	// Use this for initialization
	void Awake () {
		mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		mUserState = GameApp.GetInstance().GetUserState();

		if(mLocalPlayer != null)
		{
			RefreshSkillButtons();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mLocalPlayer == null)
		{
			mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			if(mLocalPlayer != null)
			{
				RefreshSkillButtons();
			}
		}
	}

	public void AddSkill(int killStreakId, AdvancedSkill skill)
	{
        // A skill whose external ID is already in the list is ignored, so repeated adds make no
        // second button.
        foreach (StateKillStreak streakState in mSkillList)
        {
            if (streakState.GetAdvancedSkill() != null && streakState.GetAdvancedSkill().GetExternalId() == skill.GetExternalId())
            {
                return;
            }
        }

		GameObject tmpObj = GameObject.Instantiate(m_KillStreakTemplete) as GameObject;
        StateKillStreak stateSkill = tmpObj.GetComponent<StateKillStreak>();
		if(null != stateSkill)
		{
			mSkillList.Add(stateSkill);

			stateSkill.SetKillStreakId(killStreakId);
			stateSkill.SetAdvancedSkill(skill);

			// Setting the parent keeps the instantiated world transform, so local position,
			// rotation and scale are reset to sit in the grid cell.
			tmpObj.transform.parent = m_KillStreakGrid.transform;
			tmpObj.transform.localPosition = Vector3.zero;
			tmpObj.transform.localRotation = Quaternion.identity;
            tmpObj.transform.localScale = Vector3.one;

			HUDBase.instance.ItemBarReposition();
            ItemTween.GetInstance().RefreshAfterAddKillStreak();
		}
	}

    public void RemoveSkill(StateKillStreak killStreak)
    {
        if (mSkillList.Contains(killStreak)) 
        {
            mSkillList.Remove(killStreak);
            DestroyImmediate(killStreak.gameObject);

            HUDBase.instance.ItemBarReposition();
        }
    }

	public void RefreshSkillButtons()
	{
		mSkillList.Clear();

		// Children are copied first because DestroyImmediate removes each one at once, which would
		// shift indices and childCount during the loop.
		List<GameObject> objList = new List<GameObject>();
		for(int i = 0; i < m_KillStreakGrid.transform.childCount; ++i)
		{
			objList.Add(m_KillStreakGrid.transform.GetChild(i).gameObject);
		}
		foreach(GameObject obj in objList)
		{
			DestroyImmediate(obj);
		}
			
		KillStreakGetRequest request = new KillStreakGetRequest();
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
	}

    public void Reposition()
    {
        // Example: 3 children at cellWidth 80 give 160, so the grid moves to x = -80, half the
        // span between the first and last cell.
        float weight = (m_KillStreakGrid.transform.childCount - 1) * m_KillStreakGrid.cellWidth;
        Vector3 localPos = m_KillStreakGrid.transform.localPosition;
        m_KillStreakGrid.transform.localPosition = new Vector3(-weight / 2, localPos.y, localPos.z);

        m_KillStreakGrid.Reposition();
    }

	public List<StateKillStreak> GetKillStreakList() { return mSkillList; }
}
