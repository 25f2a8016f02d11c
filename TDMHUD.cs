/*
 * Shows the blue and red team scores, plus a center panel with either the leading score against
 * the win value or the time left. Setup waits for the local player because Reset reads its team.
 * Start tries once, and Update retries every frame until it works, then refreshes the labels every
 * frame.
 */
using UnityEngine;

public class TDMHUD : MonoBehaviour {

    public static TDMHUD mInstance;
	public UILabel BlueScore;
	public UILabel RedScore;
    public UILabel CenterTitle;
    public UILabel CenterInfo;
	public UISprite SelfRedIcon;
	public UISprite SelfBlueIcon;
	bool mResetComplete = false;
	
	void Start () 
	{
        mInstance = this;
		mResetComplete = false;
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer()!=null)
		{
			mResetComplete = true;
			Reset();
		}
	}

    void OnDestroy()
    {
        mInstance = null;
    }

	void Update () 
	{
		if(!mResetComplete)
		{
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer()!=null)
			{
				mResetComplete = true;
				Reset();
			}
		}
		else
		{
			// Team score index 0 is blue and index 1 is red.
			int blueScore = GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[0];
			int redScore = GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[1];
			BlueScore.text = blueScore.ToString();
			RedScore.text = redScore.ToString();
			
            if (Lobby.GetInstance().IsScoreWinCondition == 1)
            {
                CenterTitle.text = "SCORE";
                // Shows the leader's score in the leader's color, and blue on a tie. With blue 12,
                // red 15 and a win value of 30, it shows 15/30 in red.
                int scoreToShow = blueScore;
                if (scoreToShow < redScore)
                {
                    scoreToShow = redScore;
                    CenterTitle.color = UIConstant.COLOR_RED_TEAM;
                    CenterInfo.color = UIConstant.COLOR_RED_TEAM;
                }
                else
                {
                    CenterTitle.color = UIConstant.COLOR_BLUE_TEAM;
                    CenterInfo.color = UIConstant.COLOR_BLUE_TEAM;
                }
                CenterInfo.text = scoreToShow + "/" + Lobby.GetInstance().WinValue;
            }
            else
            {
                CenterTitle.text = "TIME";
                // The win value is in minutes. A value of 10 with 125 s elapsed leaves 475 s,
                // shown as 07:55.
                int time = Lobby.GetInstance().WinValue * 60 - Lobby.GetInstance().GetVSClock().GetCurrentTimeSeconds();
                string timeStr = string.Empty;
                int minute = time / 60;
                timeStr = (minute < 10 ? "0" + minute : minute.ToString()) + ":";
                int second = time % 60;
                timeStr += second < 10 ? "0" + second : second.ToString();
                CenterInfo.text = timeStr;
            }
		}		
	}
	
	public void Reset()
	{
		BlueScore.text = "0";
		RedScore.text = "0";
		// Any team other than blue shows the red icon.
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team==TeamName.Blue)
		{
			SelfBlueIcon.gameObject.SetActive(true);
			SelfRedIcon.gameObject.SetActive(false);
		}
		else
		{
			SelfBlueIcon.gameObject.SetActive(false);
			SelfRedIcon.gameObject.SetActive(true);
		}
	}
}
