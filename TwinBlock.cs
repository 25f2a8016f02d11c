/*
 * Tracks groups of up to three blocks that share an ID in the world's twinBlockDic. The middle
 * block is destroyed once both the left and the right blocks are gone.
 */
using UnityEngine;

using System.Collections.Generic;

public class TwinBlockInfo {
	public TwinBlockScript left;
	public TwinBlockScript right;
	public TwinBlockScript middle;
};

public class TwinBlockScript : MonoBehaviour {
	public enum TwinBlockType
	{
		LEFT = 0,
		MIDDLE,
		RIGHT,
	}
	public TwinBlockType type;
	public int ID;
	


	public void Init()
	{
		Dictionary<int, TwinBlockInfo> TwinBlockDictionary = GameApp.GetInstance().GetGameWorld().twinBlockDic;

		// Both branches store this block in its slot. The first branch only creates the entry
		// before doing so, and a later block of the same type replaces the earlier one.
		if(!TwinBlockDictionary.ContainsKey(ID))
		{
			TwinBlockDictionary.Add(ID,new TwinBlockInfo());

			if(type == TwinBlockType.LEFT)
				TwinBlockDictionary[ID].left = this;
			else if(type == TwinBlockType.MIDDLE)
				TwinBlockDictionary[ID].middle = this;
			else if(type == TwinBlockType.RIGHT)
				TwinBlockDictionary[ID].right = this;
		}else
		{
			if(type == TwinBlockType.LEFT)
				TwinBlockDictionary[ID].left = this;
			else if(type == TwinBlockType.MIDDLE)
				TwinBlockDictionary[ID].middle = this;
			else if(type == TwinBlockType.RIGHT)
				TwinBlockDictionary[ID].right = this;
		}
	}

	/// <summary>
	/// Destroyed Unity objects compare equal to null, so the side destroyed second sees the first
	/// side as null and takes the middle down. The entry for ID must exist, or the indexer throws.
	/// </summary>
	void OnDestroy()
	{
		Dictionary<int, TwinBlockInfo> TwinBlockDictionary = GameApp.GetInstance().GetGameWorld().twinBlockDic;

		if( ((type == TwinBlockType.LEFT) && (TwinBlockDictionary[ID].right == null))
		   || ((type == TwinBlockType.RIGHT) && (TwinBlockDictionary[ID].left == null))
		   )
		{
			if(TwinBlockDictionary[ID].middle != null)
			{
				Destroy(TwinBlockDictionary[ID].middle.gameObject);
			}
		}
	}
}
