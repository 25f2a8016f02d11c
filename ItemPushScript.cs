/*
 * Builds the item-push carousel. Start picks item IDs from the player's empty battle-slot count
 * and current loadout, clones GoodsTemplate into ItemGrid for each ID, and initialises every card.
 * ArrangeGoods scales and fades cards by their x position across five boundary points.
 * OnDragFinished moves the selection to the card UICenterOnChild has centred. The static mInstance
 * lets cards reach this panel for the glow effect and shortage dialogs, whose button replies come
 * back through OnMsgButtonClick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemPushScript : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before Start runs and after the panel
	/// is destroyed.
	/// </summary>
	public static ItemPushScript mInstance;
	
	protected UICenterOnChild mCenterOnChild;
	
	public GameObject GoodsList;
	public UIGrid ItemGrid;
	public GameObject GoodsTemplate;
	public GameObject ExitBtn;
	public GameObject GoBtn;
	
	[HideInInspector]
	public List<ItemGoodsScript> m_Goods = new List<ItemGoodsScript>();
	
	private ItemGoodsScript lastGoods;
	
	protected float XLeft;
	protected float XLeftMiddle;
	protected float XMiddle;
	protected float XRightMiddle;
	protected float XRight;
	
	public GameObject GlowEffect;
	public GameObject PointLeft;
	public GameObject PointLeftMiddle;
	public GameObject PointMiddle;
	public GameObject PointRightMiddle;
	public GameObject PointRight;
	
	/// <summary>
	/// Set by card presses through SetNeedUpdate and cleared when a drag finishes.
	/// </summary>
	private bool needArrange = true;
	
	/// <summary>
	/// HP thresholds read in ascending order by GetHPPotionPushID; each one reached raises the
	/// pushed potion ID by one.
	/// </summary>
	private int[] ItemHPList = new int[]{2500, 5000, 15000};
	
	// Use this for initialization
	void Start ()
	{
		mInstance = this;
		
		mCenterOnChild = ItemGrid.GetComponent<UICenterOnChild>();
		
		List<int> GoodsList = GetNeedItemList();
		foreach(int index in GoodsList)
		{
			GameObject GoodsClone = Instantiate(GoodsTemplate) as GameObject;
			// Assigning transform.parent keeps the world transform, so localScale is reset to one
			// afterwards.
			GoodsClone.transform.parent = ItemGrid.transform;
			GoodsClone.transform.localScale = Vector3.one;
			
			ItemGoodsScript itemGoodsScript = GoodsClone.GetComponent<ItemGoodsScript>();
			itemGoodsScript.Init(index);
            
			m_Goods.Add(itemGoodsScript);
		}
		
		// Lays the cards out once, after all of them have been added.
		ItemGrid.Reposition();
		
		UIEventListener.Get (ExitBtn).onClick += OnButtonClicked;
		UIEventListener.Get (GoBtn).onClick += OnButtonClicked;
	}
	
	private List<int> GetNeedItemList()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		int emptySlotNum = userState.GetNullItemNum();
		
		List<int> itemIds = new List<int>();
		
		int id1 = 0;
		int id2 = 0;
		
		// Empty-slot counts of 1, 2 and 3 each yield three IDs; any other count yields an empty
		// list and no cards. Integer Random.Range excludes its upper bound, so Range(1, 3) gives 1
		// or 2, Range(1, 4) gives 1 to 3, and Range(18, 27) gives 18 to 26.
		switch(emptySlotNum)
		{
		case 1:
			id1 = UnityEngine.Random.Range(1, 3);
			itemIds.Add(id1);
			
			// Offers an HP potion if none is equipped, otherwise the damage potion if it is
			// missing, otherwise a random ID from 18 to 26.
			if(!IsThereHPPotion())
			{
				itemIds.Add(GetHPPotionPushID());
			}
			else if(!IsThereDamagePotion())
			{
				itemIds.Add(GetDamagePotionPushID());
			}
			else
			{
				id1 = UnityEngine.Random.Range(18, 27);
				itemIds.Add(id1);
			}
			itemIds.Add(3);
			break;
		case 2:
			id1 = 0;
			id2 = 0;
			// With two free slots, both missing potions are pushed when possible; id1 falls back
			// to a random ID from 18 to 26.
			if(!IsThereHPPotion())
			{
				id2 = GetHPPotionPushID();
				
				if(!IsThereDamagePotion())
				{
					id1 = GetDamagePotionPushID();
				}
				else
				{
					id1 = UnityEngine.Random.Range(18, 27);
				}
			}
			else
			{
				id2 = GetDamagePotionPushID();
				id1 = UnityEngine.Random.Range(18, 27);
			}
			
			itemIds.Add(id1);
			itemIds.Add(id2);
			itemIds.Add(UnityEngine.Random.Range(1, 4));
			break;
		case 3:
			itemIds.Add(GetDamagePotionPushID());
			itemIds.Add(GetHPPotionPushID());
			itemIds.Add(UnityEngine.Random.Range(18, 27));
			break;
		}
		
		return itemIds;
	}
	
	public bool IsThereHPPotion()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		
		short[] itemIds = userState.GetBattleItemIDs();
		foreach(short itemId in itemIds)
		{
			// Any equipped ID from 5 to 9 counts as an HP potion, which covers every value
			// GetHPPotionPushID can return.
			if(itemId >= 5 && itemId <= 9)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool IsThereDamagePotion()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		
		short[] itemIds = userState.GetBattleItemIDs();
		foreach(short itemId in itemIds)
		{
			// Only the damage potion matching the first battle weapon counts.
			if(itemId == GetDamagePotionPushID())
			{
				return true;
			}
		}
		
		return false;
	}
	
	public int GetHPPotionPushID()
	{
		// Starts at 6 and climbs by one for each threshold reached, stopping at the first miss. An
		// effective HP of 6000 passes 2500 and 5000 but not 15000, giving 8; the maximum is 9.
		int RetVal = 6;
		UserState user = GameApp.GetInstance().GetUserState();
		float m_CurrentHP = user.playerSkill.GetSkill(SkillsType.HP_BOOTH);
        // The boost is scaled by the HP-up rate: 4000 with a rate of 0.5 becomes 6000.
        m_CurrentHP *= (1.0f + user.playerSkill.GetSkill(SkillsType.HP_UP_RATE));
		foreach(int itemHP in ItemHPList)
		{
			if(m_CurrentHP >= itemHP)
			{
				RetVal++;
			}
			else
			{
				break;
			}
		}
		return RetVal;
	}
	
	public int GetDamagePotionPushID()
	{
		UserState user = GameApp.GetInstance().GetUserState();
		
		PlayerDamageType WeaponType = user.GetBattleWeapons()[0].GetDamageType();
		
		return 9 + (int)WeaponType;
	}

	private void OnDestroy()
	{
		mInstance = null;
	}
	
	public void ArrangeGoods()
	{
		for(int i = 0; i < m_Goods.Count; ++ i)
		{
			float x = m_Goods[i].transform.position.x;
			
			float minX = 0.0f;
			float maxX = 0.0f;
			
			float minScale = 1.0f;
			float maxScale = 1.0f;
			
			float minAlpha = 1.0f;
			float maxAlpha = 1.0f;
			
			bool reverse = false;
			
			// Each card falls into one of four zones between the boundary points. The outer zones
			// map to scale 0.7–0.85 and alpha 0.3–0.5, and the inner zones to 0.85–1 and 0.5–1,
			// peaking at XMiddle.
			if(XLeft <= x && x <= XLeftMiddle)
			{
				minX = XLeft;
				maxX = XLeftMiddle;
				
				minScale = 0.7f;
				maxScale = 0.85f;
				
				minAlpha = 0.3f;
				maxAlpha = 0.5f;
			}
			else if(XLeftMiddle < x && x <= XMiddle)
			{
				minX = XLeftMiddle;
				maxX = XMiddle;
				
				minScale = 0.85f;
				maxScale = 1.0f;
				
				minAlpha = 0.5f;
				maxAlpha = 1.0f;
			}
			else if(XMiddle < x && x <= XRightMiddle)
			{
				minX = XMiddle;
				maxX = XRightMiddle;
				
				minScale = 0.85f;
				maxScale = 1.0f;
				
				// Right of the middle the ratio is flipped, so cards shrink and fade as they move
				// away from XMiddle.
				reverse = true;
				
				minAlpha = 0.5f;
				maxAlpha = 1.0f;
			}
			else if(XRightMiddle < x && x <= XRight)
			{
				minX = XRightMiddle;
				maxX = XRight;
				
				minScale = 0.7f;
				maxScale = 0.85f;
				
				reverse = true;
				
				minAlpha = 0.3f;
				maxAlpha = 0.5f;
			}
			else
			{
				// Outside all zones, maxX is x + 1, so the ratio is 0 without dividing by zero;
				// both ends are equal, giving scale 0.7 and alpha 0.3.
				minX = x;
				maxX = x + 1.0f;
				
				minScale = 0.7f;
				maxScale = 0.7f;
				
				minAlpha = 0.3f;
				maxAlpha = 0.3f;
			}
			
			float ratio = 0.0f;
			if(!reverse)
			{
				ratio = (x - minX) / (maxX - minX);
			}
			else
			{
				ratio = 1 - (x - minX) / (maxX - minX);
			}
			// A card halfway between XLeftMiddle and XMiddle gets ratio 0.5, scale 0.925 and alpha
			// 0.75.
			float scale = Mathf.Lerp(minScale, maxScale, ratio);
			float alpha = Mathf.Lerp(minAlpha, maxAlpha, ratio);
			
			m_Goods[i].transform.localScale = Vector3.one * scale;
			m_Goods[i].SetAlpha(alpha);
		}
	}
	
	private void OnButtonClicked(GameObject go)
	{
		if(go == ExitBtn)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			Destroy(gameObject);
		}
		else if(go == GoBtn)
		{
			MissionSelectUIScript.m_Instance.OKClicked();
		}
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// On OK, event 3 opens the mithril purchase page and event 4 the gold page; any other
		// event only closes the box on OK.
		if (whichMsg.EventId == 3)
		{
			if (buttonId == UIMsg.UIMsgButton.OK)
			{
				UIMsgBox.instance.CloseMessage();
				IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			}
			else
			{
				UIMsgBox.instance.CloseMessage();
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			}
		}
		else if (whichMsg.EventId == 4)
		{
			if (buttonId == UIMsg.UIMsgButton.OK)
			{
				UIMsgBox.instance.CloseMessage();
				IapScript.mInstance.OpenPage(IapScript.IapType.Gold);
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			}
			else
			{
				UIMsgBox.instance.CloseMessage();
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			}
		}
		else
		{
			if (buttonId == UIMsg.UIMsgButton.OK)
			{
				UIMsgBox.instance.CloseMessage();
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			}
		}
	}
	
	private void OnDragFinished()
	{
		needArrange = false;
		if (lastGoods != null)
		{
			lastGoods.UnSelect();
		}
		// The previous card is deselected first, so only the centred card keeps its highlight and
		// enabled buy button.
		lastGoods = mCenterOnChild.centeredObject.GetComponent<ItemGoodsScript>();
		lastGoods.Select();
	}
	
	public void ShowEffect(float x)
	{
		Vector3 pos = GlowEffect.transform.position;
		pos.x = x;
		GlowEffect.transform.position = pos;
		// Turning the effect off and then on restarts it at the new x, even if it was still
		// playing.
		GlowEffect.SetActive(false);
		GlowEffect.SetActive(true);
	}
	
	public void SetNeedUpdate()
	{
		needArrange = true;
	}
}
