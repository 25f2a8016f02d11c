/*
 * One button in the item bar: Init records the item ID and shows its icon, and a click during play
 * uses the item, by network request in multiplayer or locally otherwise, then deletes the button.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {
	private int m_ItemID;
	public int ItemID { get{ return m_ItemID; } }
	
	public UISprite Icon;
	private StateItem m_StateItem;
	
	public void Init(int id, StateItem stateItem) {
		m_ItemID = id;
		m_StateItem = stateItem;
		Icon.spriteName = GameApp.GetInstance().GetUserState().GetItems()[m_ItemID].GetIconName();
		Icon.MakePixelPerfect();
	}
	
	public void OnClick() {
		LocalPlayer player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if(player == null)
			return;
		
		if(player.InPlayingState()) {	
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
			if(GameApp.GetInstance().GetGameMode().IsMultiPlayer()) {
				PlayerUseItemRequest request = new PlayerUseItemRequest(m_ItemID, false);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
			else {
				player.UseItem(m_ItemID, false);
			}
			// Destroyed immediately so the following reposition lays out the bar without this
			// button.
			DestroyImmediate(gameObject);
			HUDBase.instance.ItemBarReposition();
		}
	}
}
