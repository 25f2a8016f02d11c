/*
 * Holds a loot object's type, two parameters, sequence id and pickup point.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
	public LootType itemType;
	public float param1;
	public float param2;
	public short sequenceID;
	public DynamicPickUpScript pickUpPoint;
}
