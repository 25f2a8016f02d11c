/*
 * Draws the single capture bar and both team scores for a king-of-the-hill match. Reset runs once
 * a local player exists, either from Start or from a later Update. It clears the bar, shows the
 * local team's icon and fetches the hill's PointScript from KOTHModeLogic. Update then redraws the
 * bar and the scores every frame, but only after that point is set.
 */
using UnityEngine;
using TeamType = TeamName;

public class KOHHUD : MonoBehaviour {
	public static KOHHUD mInstance;
	public UILabel BlueScore;
	public UILabel RedScore;
	public UISprite HillProcess;
	public UISprite HillProcessBackground;
	public UISprite BalanceHighlight;
	public Transform InitHighlightPos;
	public UISprite SelfRedIcon;
	public UISprite SelfBlueIcon;
	/// <summary>
	/// The highlight's travel width; the highlight's x is its initial x minus (1 - fill) times this
	/// value.
	/// </summary>
	protected int mBalanceBarMaxWidth = 76; 
	private bool mResetComplete = false;
	private PointScript mPoint = null;
	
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
		
		if(mPoint != null)
		{
			// Neutral: a negative balance swaps the colour and is negated so the fill stays
			// non-negative; with attacking team 1 and a balance of -20 the sprite is blue_point1
			// and the fill is 20 / PointControlNeedValue.
			if(mPoint.isNeutral)
			{
				float balance = mPoint.mBalance;
				
				if(mPoint.GetAttackNetualTeam() == 0)
				{
					if(mPoint.mBalance < 0)
					{
						HillProcess.spriteName = "red_point1";
					
						balance = - balance;
					}
					else
					{
						HillProcess.spriteName = "blue_point1";
					}
				}
				else if(mPoint.GetAttackNetualTeam() == 1)
				{
					if(mPoint.mBalance < 0)
					{
						HillProcess.spriteName = "blue_point1";
					
						balance = - balance;
					}
					else
					{
						HillProcess.spriteName = "red_point1";
					}
				}
					
				HillProcess.fillAmount =  balance / PointScript.PointControlNeedValue;
						
				HillProcessBackground.spriteName = "point_empty";
			}
			else
			{
				// Controlled: the controller's colour is the background, and the other colour
				// fills over it as the balance grows.
				if(mPoint.GetController() == TeamType.TEAM_BLUE)
				{
					HillProcess.spriteName = "red_point1";
					
					HillProcessBackground.spriteName = "blue_point";
				}
				else
				{
					HillProcess.spriteName = "blue_point1";
					
					HillProcessBackground.spriteName = "red_point";	
				}
				
				HillProcess.fillAmount =  mPoint.mBalance / PointScript.PointControlNeedValue;
			}	
		
			// The highlight is visible only when the fill is strictly between 0.05 and 0.95; at a
			// fill of 0.25 it sits 57 units left of its initial x.
			if(HillProcess.fillAmount > 0.05f && HillProcess.fillAmount < 0.95f)
			{
				if(!BalanceHighlight.gameObject.activeSelf)
				{
					BalanceHighlight.gameObject.SetActive(true);
				}
				
				BalanceHighlight.transform.localPosition = new Vector3(InitHighlightPos.localPosition.x - (1 - HillProcess.fillAmount) * mBalanceBarMaxWidth, BalanceHighlight.transform.localPosition.y, 0);
			}
			else
			{
				if(BalanceHighlight.gameObject.activeSelf)
				{
					BalanceHighlight.gameObject.SetActive(false);	
				}
			}
			
			// Scores are shown out of 1500 and refresh only while a point is known.
			BlueScore.text = GameApp.GetInstance().GetGameWorld().VsBattleLogic.GetScore((int)TeamType.TEAM_BLUE).ToString() + "/" + 1500;
			RedScore.text = GameApp.GetInstance().GetGameWorld().VsBattleLogic.GetScore((int)TeamType.TEAM_RED).ToString() + "/" + 1500;
		}
	}

	void OnDestroy() {
		mInstance = null;
	}
	
	public void Reset()
	{
		HillProcess.fillAmount = 0.0f;
		HillProcessBackground.spriteName = "point_empty";

		BlueScore.text = 1500.ToString();
		RedScore.text = 1500.ToString();
		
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
		
		mPoint = (GameApp.GetInstance().GetGameWorld().VsBattleLogic as KOTHModeLogic).GetPoint();
	}
	
	public string SetScoreToRestTime(int score)
	{
		string resttime = string.Empty;
		// Converts the points left to 1500 into mm:ss, one point per second; a score of 1410
		// leaves 90, giving 01:30.
		int restscore = 1500 - score;
	
		int min =  restscore / 60; 
		resttime += ((min < 10) ? "0" + min : min.ToString())+":";
	
		int sec = restscore % 60; 
		resttime += (sec < 10) ? "0" + sec : sec.ToString();
		return resttime;
	}
}
