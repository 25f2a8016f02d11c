/*
 * Records the loot type of each pickup until the player's death clears the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePickupManager
{
	protected List<LootType> mPickups = new List<LootType>();

	public void OnPickUp(LootType lootType)
	{
		mPickups.Add(lootType);
	}

	public void PlayerDeadClear()
	{
		mPickups.Clear();
	}
}
