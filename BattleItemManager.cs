/*
 * Records each used item id, duplicates included, until the player's death clears the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleItemManager
{
	protected List<int> mUsedItems = new List<int>();

	public void OnUseItem(int itemID)
	{
		mUsedItems.Add(itemID);
	}

	public void PlayerDeadClear()
	{
		mUsedItems.Clear();
	}
}
