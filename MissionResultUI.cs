/*
 * Shows one mission line of a result screen: its summary, its cash or mithril reward, and whether
 * it is complete. Init fills the widgets, and ShowReward later reveals the reward object that
 * Awake hid.
 */
using UnityEngine;

public class MissionResultUI : MonoBehaviour
{
	public Mission mMission { get; set; }
	public UILabel Description;
	public UISprite StarBackgroundIcon;
	public UISprite StarForewardIcon;
	public UISprite RewardCurrency;
	public UILabel RewardAmount;
	public UISprite ClearedMark;
	public UISprite Background;
	public GameObject RewardObj;
	
	private bool mIsFirstTimeComplete = false;
	
	void Awake()
	{
		// The reward object stays hidden until ShowReward; the star background is left inactive
		// here.
		StarBackgroundIcon.gameObject.SetActive(false);
		RewardObj.SetActive(false);
	}

	public void Init(Mission mission, bool isFirstTimeComplete)
	{
		mMission = mission;
		mIsFirstTimeComplete = isFirstTimeComplete;
		int rewardCash = mMission.GetRewardCash();
		int rewardMithril = mMission.GetRewardMithril();
		
		// Main missions have their line breaks removed so the summary stays on one line.
		if (mission.IsMainMission)
		{
			Description.text = "- " + System.Text.RegularExpressions.Regex.
				Replace(mMission.SummaryText, @"[\n\r]", string.Empty);
		}
		else
		{	
			Description.text = "- " + mMission.SummaryText;
		}
		// Cash takes precedence: mithril is shown only when the cash reward is 0 or less, and with
		// neither reward the currency icon is left as it is. A first completion shows the coloured
		// amount, and a repeat shows the cleared mark instead.
		if ( rewardCash > 0 ) {
			RewardCurrency.gameObject.SetActive(true);
			RewardCurrency.spriteName = "icon_dollar1";
			RewardCurrency.MakePixelPerfect();
			if ( isFirstTimeComplete == true ) {
				RewardAmount.text = UIConstant.CURRENCY_COLOR_GOLD_PREFIX
					+ rewardCash + UIConstant.COLOR_POSTFIX;
				ClearedMark.gameObject.SetActive(false);
			} else {
				RewardAmount.gameObject.SetActive(false);
				ClearedMark.gameObject.SetActive(true);
			}
		} else if ( rewardMithril > 0 ) {
			RewardCurrency.gameObject.SetActive(true);
			RewardCurrency.spriteName = "icon_mithril1";
			RewardCurrency.MakePixelPerfect();
			if ( isFirstTimeComplete == true ) {
				RewardAmount.text = UIConstant.CURRENCY_COLOR_MITHRIL_PREFIX
					+ rewardMithril + UIConstant.COLOR_POSTFIX;
				ClearedMark.gameObject.SetActive(false);
			} else {
				RewardAmount.gameObject.SetActive(false);
				ClearedMark.gameObject.SetActive(true);
			}
		}
		// Incomplete missions are greyed out at half alpha on the alternate background; a
		// completed repeat gets the star_u sprite.
		if (mMission.IsComplete())
		{
			if (!isFirstTimeComplete)
			{
				StarBackgroundIcon.spriteName = "star_u";
			}
		}
		else
		{
			Description.color = new Color(0.63f, 0.63f, 0.63f);
			Description.alpha = 0.5f;
			
			Background.spriteName = "mission_bk2";
			Background.alpha = 0.5f;
		}
	}
	
	public void ShowReward()
	{
		RewardObj.SetActive(true);
	}
	
	public bool IsFirstTimeCompleted()
	{
		return mIsFirstTimeComplete;
	}
}
