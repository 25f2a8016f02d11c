/*
 * Scales a target object to one entry of a preset scale list and counter-scales listed objects so
 * their scale combined with the target's stays the same. Awake drops the component when the list
 * is empty and makes this object the target if none is set. In single or coop mode it also forces
 * a single 0.25 entry for a boss stage. NextScale and PrevScale step the index with wraparound,
 * and SetPowerUpScale swaps in a one-entry list in PVP and reapplies it.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
	/// <summary>
	/// 縮放對像
	/// </summary>
	[SerializeField]
	private GameObject m_ScaleTarget;
	
	/// <summary>
	/// 忽略縮放的對像
	/// </summary>
	[SerializeField]
	private GameObject[] m_IgnoreScaleTargets;
	
	/// <summary>
	/// 預設是以 X, Y, Z 三個軸一起等比例縮放，數值為各鎖放百分比
	/// </summary>
	[SerializeField]
	private Vector3[] m_ScaleList;

	/// <summary>
	/// 當前縮放倍率的位置
	/// </summary>
	[SerializeField]
	private int m_IndexInScaleList;
	
	private void Awake()
	{
		if (m_ScaleList == null || m_ScaleList.Length == 0)
		{
			Destroy(this);
			return;	
		}
		
		if (m_ScaleTarget == null)
			m_ScaleTarget = gameObject;

		// 在單機或合作模式下判斷是否為BOSS關，是的話預設為0.25
		if(GameApp.GetInstance().GetGameMode().IsSingle() || GameApp.GetInstance().GetGameMode().IsCoopMode())
		{
			Mission currentMission = MissionManager.GetInstance().GetCurrentStageMission(0);
			if(currentMission != null && currentMission.Type == MissionType.BOSS)
			{
				m_ScaleList = new Vector3[]{new Vector3(0.25f, 0.25f, 0.25f)};
			}
		}
		
		ResetTargetScale();
	}
	
	/// <summary>
	/// 重設目前縮放比例
	/// </summary>
	private void ResetTargetScale()
	{
		// The index wraps both ways: with 3 entries, 3 becomes 0 and -1 becomes 2; the add is
		// needed because C# % keeps the sign.
		m_IndexInScaleList %= m_ScaleList.Length;
		if (m_IndexInScaleList < 0)
			m_IndexInScaleList += m_ScaleList.Length;

		// 先把要等比例縮放的原始縮放比回歸為原始狀態
		Vector3 OriginScale = m_ScaleTarget.transform.localScale;
		// Ratio of new to old target scale, taken before the target changes; going from 1 to 0.25
		// gives 0.25.
		Vector3 OriginDivideTargetScale = new Vector3(m_ScaleList[m_IndexInScaleList].x / OriginScale.x,
		                                               m_ScaleList[m_IndexInScaleList].y / OriginScale.y,
		                                               m_ScaleList[m_IndexInScaleList].z / OriginScale.z);

		// 先把目標角色縮放
		m_ScaleTarget.transform.localScale = m_ScaleList[m_IndexInScaleList];
		
		// 把忽略縮放對像縮放至需忽略的位置
		for (int i = 0; i < m_IgnoreScaleTargets.Length; i++)
		{
			OriginScale = m_IgnoreScaleTargets[i].transform.localScale;
			// Dividing by the ratio cancels the target's change: an object at 1 becomes 4 when the
			// target goes from 1 to 0.25, so 0.25 × 4 stays 1.
			m_IgnoreScaleTargets[i].transform.localScale = new Vector3(OriginScale.x / OriginDivideTargetScale.x,
			                                                           OriginScale.y / OriginDivideTargetScale.y,
			                                                           OriginScale.z / OriginDivideTargetScale.z);
		}
	}
	
	public Vector3 NextScale()
	{
		// The reset wraps the index, so the returned entry is always in range.
		m_IndexInScaleList++;
		ResetTargetScale();
	
		return m_ScaleList[m_IndexInScaleList];
	}
	
	public Vector3 PrevScale()
	{
		m_IndexInScaleList--;
		ResetTargetScale();

		return m_ScaleList[m_IndexInScaleList];
	}
	
	public Vector3 CurrScale()
	{
		return m_ScaleList[m_IndexInScaleList];
	}

	/// <summary>
	/// PVP怪被吃到變大，縮回原型
	/// </summary>
	/// <param name="isPowerUp">If set to <c>true</c> is power up.</param>
	public void SetPowerUpScale(bool isPowerUp)
	{
		// Outside PVP this call changes nothing; inside, the list is replaced with one entry (0.5
		// when powered up, else 0.25 in boss-versus-player, else 1), so the index wraps to 0.
		if(UIRadar.mInstance.IsForPVP)
		{
			if(isPowerUp)
			{
				m_ScaleList = new Vector3[]{new Vector3(0.5f, 0.5f, 0.5f)};		
			}
			else
			{
				if(GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
				{
					m_ScaleList = new Vector3[]{new Vector3(0.25f, 0.25f, 0.25f)};
				}
				else
				{
					m_ScaleList = new Vector3[]{new Vector3(1f, 1f, 1f)};
				}
			}
			
			ResetTargetScale();
		}
	}
}
