/*
 * Holds one seat's id and that seat's score, with no logic.
 */
using UnityEngine;

public class TopScore
{
	public byte seatID;
	public int score;
}
