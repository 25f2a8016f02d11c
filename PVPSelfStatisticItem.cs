/*
 * Holds the title and value labels of one statistic row.
 */
using UnityEngine;

public class PVPSelfStatisticItem : MonoBehaviour
{
	public UILabel Title;
	public UILabel Value;
}
