/*
 * Fills one stage's mission list for the map that owns this panel, using the level and difficulty
 * held by MissionSelectUIScript.m_Instance, and then sets that map panel's title. Awake must run
 * first, because it sizes the mission array to the summary labels and finds the parent
 * MapPanelScript. For each mission slot, SetMissionDescription sets a star sprite and either hides
 * the reward or shows its currency icon and amount. It also caches a mithril value from the first
 * mission, which GetAllStarReward returns.
 */
using System.Text;
using UnityEngine;

public class MissionIntroScript : MonoBehaviour
{
	public UILabel[] m_MissionSummaryArray;
	public UISprite[] m_MissionStarsArray;
	public UISprite[] m_MissionRewardCurrencys;
	public UILabel[] m_MissionRewards;
	
	private Mission[] mMissionArray;

	private int mAllStarReward;
	
	private MapPanelScript mParentMapPanel;
	
	void Awake()
	{
		// There is one Mission slot per summary label; the star, currency and reward arrays are
		// indexed by the same j, so each needs at least this many entries.
		mMissionArray = new Mission[m_MissionSummaryArray.Length];
		mParentMapPanel = transform.parent.GetComponent<MapPanelScript>();
	}
	
	public void SetMissionDescription ()
	{
		// isError stays true unless at least one mission is found incomplete, so if every mission
		// is complete or null, mAllStarReward ends at 0.
		bool isError = true;
		mAllStarReward = 0;
		for(int j = 0; j < mMissionArray.Length; j++)
		{
      		// Slots at or past Global.MISSION_SIZE are skipped and keep whatever the labels
      		// already showed.
      		if (j < Global.MISSION_SIZE)
      		{
	  			mMissionArray[j] = MissionManager.GetInstance().GetMission((byte)mParentMapPanel.m_MapID, (byte)MissionSelectUIScript.m_Instance.m_SeletecedLevelID, j, MissionSelectUIScript.m_Instance.m_difficultMode);
				if (mMissionArray[j] != null)
				{
		  			m_MissionSummaryArray[j].text = "- " + mMissionArray[j].SummaryText;
					
					if (mMissionArray[j].IsComplete())
					{
						m_MissionStarsArray[j].spriteName = "star_u";
						m_MissionSummaryArray[j].alpha = 1.0f;
						m_MissionRewardCurrencys[j].gameObject.SetActive(false);
						m_MissionRewards[j].gameObject.SetActive(false);
					}
					else
					{
						m_MissionStarsArray[j].spriteName = "star_n";
						m_MissionRewardCurrencys[j].gameObject.SetActive(true);
						m_MissionRewards[j].gameObject.SetActive(true);
						int cash = mMissionArray[j].GetRewardCash(MissionSelectUIScript.m_Instance.m_difficultMode);
						// A cash reward takes precedence; only when cash is zero or less does the
						// slot switch to the mithril icon and amount, e.g. cash 0 with mithril 5
						// shows 5 mithril.
						if (cash > 0)
						{
							m_MissionRewardCurrencys[j].spriteName = "icon_dollar";
							m_MissionRewards[j].text = UIConstant.CURRENCY_COLOR_GOLD_PREFIX + cash + UIConstant.COLOR_POSTFIX;
						}
						else
						{
							m_MissionRewardCurrencys[j].spriteName = "icon_mithril";
							cash = mMissionArray[j].GetRewardMithril(MissionSelectUIScript.m_Instance.m_difficultMode);
							m_MissionRewards[j].text = UIConstant.CURRENCY_COLOR_MITHRIL_PREFIX + cash + UIConstant.COLOR_POSTFIX;
							
						}
						isError = false;
					}
		  		}
				else
				{
					Debug.LogError("Mission is NULL, mission id = " + (j + 1));
				}
	  		}
		}
		
		// The value always comes from the first mission's mithril reward, and it is read only when
		// some mission was incomplete.
		if (!isError && mMissionArray[0] != null)
		{
			mAllStarReward = mMissionArray[0].GetRewardMithril(MissionSelectUIScript.m_Instance.m_difficultMode);
		}
		else{
			mAllStarReward = 0;
		}
		int levelID = MissionSelectUIScript.m_Instance.m_SeletecedLevelID;
		string levelIDString = levelID.ToString();
		// Two special sub-stage IDs show a word instead of the number, so a title reads like
		// "<stage text> 2 - Boss" for map ID 1.
		if(levelID == Global.SURVIVAL_SUB_STAGE_ID){
			levelIDString = "Explore";
		}else if(levelID == Global.BOSS_SUB_STAGE_ID){
			levelIDString = "Boss";
		}
		
		MapPanelScript mapPanel = MissionSelectUIScript.m_Instance.GetCenterMapPanel();
		if (mapPanel != null)
		{
			mapPanel.m_TitleLabel.text = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE") + " " 
										+ (MissionSelectUIScript.m_Instance.m_SeletecedMapID + 1).ToString()  + " - " + levelIDString;
		}
	}
	
	public int GetAllStarReward()
	{
		return mAllStarReward;
	}
}
