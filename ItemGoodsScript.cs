/*
 * Drives one goods card in the item shop carousel. Init finds the shop row for an item ID, shows
 * its icon, pack size, price and description, and selects the card. A buy click first checks that
 * the purchase keeps the owned count under Global.ITEM_MAX_COUNT. It then charges gold or mithril,
 * adds the pack to the item, puts a potion into a free battle slot and disables the button. The
 * carousel owner, ItemPushScript.mInstance, receives the glow effect, shortage dialogs and press
 * notices, and calls Select, UnSelect and SetAlpha on each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemGoodsScript : MonoBehaviour
{
	public UISprite GoodsIcon;
	public UILabel GoodsAmountLabel;
	public GameObject BuyButton;
	public UISprite GoodsCurrencyIcon;
	public UILabel GoodsPriceLabel;
	public UILabel DecriptionLabel;
	public GameObject Arrow;
	public UISprite GoodsSelectBackground;
	
	[HideInInspector]
	public int mAmount;
	[HideInInspector]
	public float mPrice;
	private int mItemId;
	private int mShopItemId;
	
	/// <summary>
	/// Every UIWidget under the card, cached once in Awake so SetAlpha can fade the whole card
	/// without searching the hierarchy on each call.
	/// </summary>
	private List<UIWidget> mWidgets = new List<UIWidget>();
    
	private void Awake()
	{
		mWidgets.Clear();
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			mWidgets.Add(widget);
		}
        
		UIEventListener.Get (BuyButton).onClick += OnButtonClicked;
	}
    
	public  void Init(int index)
	{
		ShopItem shopItem = new ShopItem();
		
		GameDataTable dt = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.SHOP_ITEMS);
		if(dt != null)
		{
			// The matching row index is kept in mShopItemId because OnButtonClicked uses it to
			// index ShopItemManager's list and the buy counters, so those must share the table's
			// row order.
			for(int i = 0; i < dt.Count - 1; i ++)
			{
				shopItem.LoadConfig(i);
				if(shopItem.GetItemID() == index)
				{
					mShopItemId = i;
					break;
				}
			}
		}

		mItemId = index;
		mAmount = shopItem.GetCount();
		
		// 货币类型不同，价格单位也不同
		if(shopItem.GetMithril() > 0)
		{
			mPrice = shopItem.GetMithril();
			GoodsCurrencyIcon.spriteName = "mithril1";
		}
		else
		{
			mPrice = shopItem.GetGold();
			GoodsCurrencyIcon.spriteName = "dollar1";
		}
		
		GoodsIcon.spriteName = shopItem.GetIconName();
		GoodsAmountLabel.text = "x" + mAmount;
		
		// If the current stock plus one more pack would reach the cap, the equip text replaces the
		// price; with a cap of 10, 8 owned and a pack of 2, 10 is not below 10, so no price is
		// shown.
		int haveCount = GameApp.GetInstance().GetUserState().GetItems()[shopItem.GetItemID()].GetCount();
		if(haveCount + shopItem.GetCount() < Global.ITEM_MAX_COUNT)
		{
			GoodsPriceLabel.text = mPrice.ToString();
		}
		else
		{
			GoodsPriceLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIP");
		}
		
		DecriptionLabel.text = shopItem.GetDescription();
		
		// Select re-enables the buy button's collider, so a card whose purchase disabled it
		// becomes clickable again when Init runs.
		Select();
	}
    
	private void OnButtonClicked(GameObject go)
	{
		if(go == BuyButton)
		{
			UserState userState = GameApp.GetInstance().GetUserState();
			ShopItem shopItem = ShopItemManager.GetInstance().GetShopItemList()[mShopItemId];
			
			Item item = userState.GetItems()[shopItem.GetItemID()];
			// The sum must stay strictly below the cap: a purchase that would land exactly on
			// Global.ITEM_MAX_COUNT takes the else branch, which equips without charging.
			if(item.GetCount() + shopItem.GetCount() < Global.ITEM_MAX_COUNT)
			{
				// A mithril price of zero marks a gold item, the same test Init uses to choose the
				// currency icon.
				if(shopItem.GetMithril() == 0)
				{
					if(userState.GetCash() >= shopItem.GetGold())
					{
						AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
						
						if (InterMissionScript.GetInstance() != null)
						{
							InterMissionScript.GetInstance().ConfirmEquipAnimation(false);
						}
    
						userState.Buy(shopItem.GetGold());
						// Counts purchases per shop row, indexed by the row number found in Init.
						userState.AnalysisManager.GetItemBuyNum()[mShopItemId]++;
						
						// Sync data with server
						if(GameApp.GetInstance().IsConnectedToServer())
						{
							SyncCashRequest req = new SyncCashRequest();
							GameApp.GetInstance().GetNetworkManager().SendRequest(req);
						}
						item.AddCount(shopItem.GetCount());
						
						bool fIsEquiped = false;
						int EmptyIndex = -1;
						// Scans the three battle slots. A slot is free if it holds ID 0 or an item
						// with zero count, and later hits overwrite earlier ones, so the last free
						// slot wins; slots {6, 0, 0} give EmptyIndex 2.
						for(int i = 0; i < 3; i ++)
						{
							if(userState.GetBattleItemIDs()[i] == 0 
								|| userState.GetItems()[(int)userState.GetBattleItemIDs()[i]].GetCount() == 0)
							{
								EmptyIndex = i;
							}
							if(userState.GetBattleItemIDs()[i] == item.GetItemID())
							{
								fIsEquiped = true;
							}
						}
					
						if(!fIsEquiped && EmptyIndex != -1)
						{
							if(item.GetItemType() == Item.ItemType.Potion)
							{
								userState.GetBattleItemIDs()[EmptyIndex] = (short)item.GetItemID();
							}
						}
						
						ItemPushScript.mInstance.ShowEffect(gameObject.transform.position.x);
						
						GoodsPriceLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIPED");
						// Disabling the collider stops a second purchase from this card until
						// Select runs again.
						BuyButton.collider.enabled = false;
					}
					else
					{
						UIMsgBox.instance.ShowMoneyNotEnoughMessage(ItemPushScript.mInstance);
					}
				}
				else
				{
					int price = shopItem.GetMithril();
					
					if(userState.GetMithril() >= price)
					{
						AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
						
						if (InterMissionScript.GetInstance() != null)
						{
							InterMissionScript.GetInstance().ConfirmEquipAnimation(false);
						}
    
						userState.BuyWithMithril(price);
						userState.AnalysisManager.GetItemBuyNum()[mShopItemId]++;
						
						// Sync data with server
						if(GameApp.GetInstance().IsConnectedToServer())
						{
							SyncMithrilRequest req = new SyncMithrilRequest();
							GameApp.GetInstance().GetNetworkManager().SendRequest(req);
						}
						item.AddCount(shopItem.GetCount());
						
						bool fIsEquiped = false;
						int EmptyIndex = -1;
						// Same slot scan as the gold branch: the last slot with ID 0 or a
						// zero-count item wins.
						for(int i = 0; i < 3; i ++)
						{
							if(userState.GetBattleItemIDs()[i] == 0 
								|| userState.GetItems()[(int)userState.GetBattleItemIDs()[i]].GetCount() == 0)
							{
								EmptyIndex = i;
							}
							
							if(userState.GetBattleItemIDs()[i] == item.GetItemID())
							{
								fIsEquiped = true;
							}
						}
					
						if(!fIsEquiped && EmptyIndex != -1)
						{
							if(item.GetItemType() == Item.ItemType.Potion)
							{
								userState.GetBattleItemIDs()[EmptyIndex] = (short)item.GetItemID();
							}
						}
						
						ItemPushScript.mInstance.ShowEffect(gameObject.transform.position.x);
							
						GoodsPriceLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIPED");
						BuyButton.collider.enabled = false;
					}
					else
					{
						UIMsgBox.instance.ShowMithrilNotEnoughMessage(ItemPushScript.mInstance);
					}
				}
			}
			else
			{
				// At the cap nothing is charged; the card still shows the equipped text and tries
				// to place the item in a battle slot.
				GoodsPriceLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIPED");
				BuyButton.collider.enabled = false;
				
				bool fIsEquiped = false;
				int EmptyIndex = -1;
				for(int i = 0; i < 3; i ++)
				{
					// Here only an ID of 0 counts as free, unlike the purchase branches, which
					// also reuse slots whose item count is zero.
					if(userState.GetBattleItemIDs()[i] == 0)
					{
						EmptyIndex = i;
					}
					if(userState.GetBattleItemIDs()[i] == item.GetItemID())
					{
						fIsEquiped = true;
					}
				}
					
				if(!fIsEquiped && EmptyIndex != -1)
				{
					if(item.GetItemType() == Item.ItemType.Potion)
					{
						userState.GetBattleItemIDs()[EmptyIndex] = (short)item.GetItemID();
					}
				}
				ItemPushScript.mInstance.ShowEffect(gameObject.transform.position.x);
			}
		}
	}
	
	public void Select()
	{
		GoodsSelectBackground.gameObject.SetActive(true);
		Arrow.SetActive(true);
		BuyButton.collider.enabled = true;
	}
	
	public void UnSelect()
	{
		GoodsSelectBackground.gameObject.SetActive(false);
		Arrow.SetActive(false);
		BuyButton.collider.enabled = false;
	}
	
	public void SetAlpha(float alpha)
	{
		foreach (UIWidget widget in mWidgets)
		{
			widget.alpha = alpha;
		}
	}
	
	/// <summary>
	/// A press on the card flags the carousel for rearranging through SetNeedUpdate.
	/// </summary>
	void OnPress (bool isPress)
	{
		if (isPress)
		{
			ItemPushScript.mInstance.SetNeedUpdate();
		}
	}
}
