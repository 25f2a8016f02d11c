/*
 * Scores for each team, indexed by TeamName, plus the top score; ClearAll zeroes all of them.
 */
using UnityEngine;

public class BattleInfo
{
	public int[] TeamScores = new int[(int)TeamName.TeamCount];
	public TopScore TopScore = new TopScore();

	public void ClearAll()
	{
		for (int i = 0; i < TeamScores.Length; i++)
		{
			TeamScores[i] = 0;
		}
		TopScore.seatID = 0;
		TopScore.score = 0;
	}
}
