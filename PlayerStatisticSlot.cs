/*
 * Plain data holder with three public string fields and no behaviour.
 */
using UnityEngine;

public class PlayerStatisticSlot
{
	public string name;
	public string series;
	public string type;
}
