/*
 * Draws one capture bar per control point plus both team scores. Reset runs once a local player
 * exists, either from Start or from a later Update: it clears the bars, fetches one PointScript
 * per bar from DominationModeLogic and shows the local team's icon. Update then redraws every bar
 * from its point's balance each frame and always rewrites the scores out of 4000. The four bar
 * arrays are read by the same index, so each needs at least as many entries as HillProcess.
 */
using UnityEngine;
using TeamType = TeamName;

public class DominationHUD : MonoBehaviour {
	public static DominationHUD mInstance;
	public UILabel BlueScore;
	public UILabel RedScore;
	public UISprite[] HillProcess;
	public UISprite[] HillProcessBackground;
	public UISprite[] BalanceHighlight;
	public Transform[] InitHighlightPos;
	public UISprite SelfRedIcon;
	public UISprite SelfBlueIcon;
	protected int mBalanceBarMaxWidth = 76; 
	private bool mResetComplete = false;
	/// <summary>
	/// Null until Reset runs, which keeps Update from drawing bars before the points are known.
	/// </summary>
	private PointScript[] mPoint;
	
	void Start() {
		mInstance = this;
		mResetComplete = false;
		
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			mResetComplete = true;
			Reset();
		}
	}
	
	void Update() {
		
		if(!mResetComplete)
		{
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
			{
				mResetComplete = true;
				Reset();
			}
		}
		
		for(int i = 0; mPoint != null && i < HillProcess.Length; ++i)
		{
			if(mPoint[i] != null)
			{
				// Neutral point: a negative balance swaps the colour and is negated so the fill
				// stays non-negative; a balance of -30 with attacking team 0 gives red_point1 and
				// a fill of 30 / PointControlNeedValue.
				if(mPoint[i].isNeutral)
				{
					float balance = mPoint[i].mBalance;
					
					if(mPoint[i].GetAttackNetualTeam() == 0)
					{
						if(mPoint[i].mBalance < 0)
						{
							HillProcess[i].spriteName = "red_point1";
						
							balance = - balance;
						}
						else
						{
							HillProcess[i].spriteName = "blue_point1";
						}
					}
					else if(mPoint[i].GetAttackNetualTeam() == 1)
					{
						if(mPoint[i].mBalance < 0)
						{
							HillProcess[i].spriteName = "blue_point1";
						
							balance = - balance;
						}
						else
						{
							HillProcess[i].spriteName = "red_point1";
						}
					}
						
					HillProcess[i].fillAmount =  balance / PointScript.PointControlNeedValue;
							
					HillProcessBackground[i].spriteName = "point_empty";
				}
				else
				{
					// Controlled point: the controller's colour is the background and the other
					// colour is the fill.
					if(mPoint[i].GetController() == TeamType.TEAM_BLUE)
					{
						HillProcess[i].spriteName = "red_point1";
						
						HillProcessBackground[i].spriteName = "blue_point";
					}
					else
					{
						HillProcess[i].spriteName = "blue_point1";
						
						HillProcessBackground[i].spriteName = "red_point";	
					}
					
					HillProcess[i].fillAmount =  mPoint[i].mBalance / PointScript.PointControlNeedValue;
				}	
			
				// The highlight shows only for a fill strictly between 0.05 and 0.95; at a fill of
				// 0.5 it sits 38 units, half of mBalanceBarMaxWidth, left of its initial x.
				if(HillProcess[i].fillAmount > 0.05f && HillProcess[i].fillAmount < 0.95f)
				{
					if(!BalanceHighlight[i].gameObject.activeSelf)
					{
						BalanceHighlight[i].gameObject.SetActive(true);
					}
					
					BalanceHighlight[i].transform.localPosition = new Vector3(InitHighlightPos[i].localPosition.x - (1 - HillProcess[i].fillAmount) * mBalanceBarMaxWidth, BalanceHighlight[i].transform.localPosition.y, 0);
				}
				else
				{
					if(BalanceHighlight[i].gameObject.activeSelf)
					{
						BalanceHighlight[i].gameObject.SetActive(false);	
					}
				}
			}
		}		
		
		BlueScore.text = GameApp.GetInstance().GetGameWorld().VsBattleLogic.GetScore((int)TeamType.TEAM_BLUE).ToString() + "/" + 4000;
		RedScore.text = GameApp.GetInstance().GetGameWorld().VsBattleLogic.GetScore((int)TeamType.TEAM_RED).ToString() + "/" + 4000;
	}

	void OnDestroy() {
		mInstance = null;
	}
	
	public void Reset()
	{
		mPoint = new PointScript[HillProcess.Length];			
		
		for(int i = 0; i < HillProcess.Length; ++i)
		{
			HillProcess[i].fillAmount = 0.0f;
			HillProcessBackground[i].spriteName = "point_empty";
			
			mPoint[i] = (GameApp.GetInstance().GetGameWorld().VsBattleLogic as DominationModeLogic).GetPoint(i);
		}
		
		BlueScore.text = 4000.ToString();
		RedScore.text = 4000.ToString();
		
		if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team == TeamType.TEAM_BLUE) 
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
	
	public string SetScoreToRestTime(int score)
	{
		string resttime = string.Empty;
		// Treats each point left to 4000 as one second; a score of 3850 leaves 150, giving 02:30.
		int restscore = 4000 - score;
	
		int min =  restscore / 60; 
		resttime += ((min < 10) ? "0" + min : min.ToString())+":";
	
		int sec = restscore % 60; 
		resttime += (sec < 10) ? "0" + sec : sec.ToString();
		return resttime;
	}
}
