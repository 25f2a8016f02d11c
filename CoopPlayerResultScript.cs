/*
 * Fills one result row from the values passed to Init, then keeps it current. Refresh recomputes
 * cash and mithril from the stored player, and Update redraws the portrait every frame and fills a
 * remote player's parts once their material info arrives. Init must run first, because the other
 * methods rely on the player it stores.
 */
using UnityEngine;

public class CoopPlayerResultScript : MonoBehaviour
{
	public UILabel PlayerName;
	public UILabel PlayerNumber;
	public UITexture HeadPortrait;
	public UISprite HeadFrame;
	public UISprite FriendIcon;

	public UILabel BossCash;
	public UILabel EliminateCash;
	public UILabel Mithril;
	public UILabel VoidParts;
	public UISprite SelfFrame;


	private SocialPlayer mSocialPlayer;
	private Player mPlayer;
	private bool voidPartsSetted;

	public void Init(
		int number,
		string name,
		int bossCash,
		int eliminateCash,
		int mithril,
		int voidParts,
		bool isFriend,
		Player player)
	{
		PlayerNumber.text = number.ToString();
		PlayerName.text = name;
		Mode curMode=GameApp.GetInstance().GetGameMode().ModePlay;
		// Zero boss cash outside Survival is left blank only while the player is still in the game
		// and neither dead nor lost.
		if(bossCash==0&&curMode!=Mode.Survival)
		{
			// The cast runs only for players that are not local, thanks to short-circuit
			// evaluation.
			if(player.IsLocal()||!((RemotePlayer)player).HasLeavedGame())
			{
				if(player.State!=Player.DEAD_STATE&&player.State!=Player.LOSE_STATE)
				{
					BossCash.text=string.Empty;
					Mithril.text=string.Empty;
				}else
				{
					BossCash.text = bossCash.ToString();
					Mithril.text = mithril.ToString();
				}
			}
			else
			{
				BossCash.text = bossCash.ToString();
				Mithril.text = mithril.ToString();
			}
		}else
		{
			
			BossCash.text = bossCash.ToString();
			Mithril.text = mithril.ToString();
		}
		EliminateCash.text = eliminateCash.ToString();

		// A count of -1 shows as blank.
		if (voidParts == - 1) {
			VoidParts.text = string.Empty;
		} else {
			VoidParts.text = voidParts.ToString();
		}



		if (isFriend) {
			FriendIcon.gameObject.SetActive(true);
		} else {
			FriendIcon.gameObject.SetActive(false);
		}

		mSocialPlayer = player.SocialPlayer;
		mPlayer = player;
		GameWorld.RefreshHeadFrame(HeadFrame, player);

	}
	public void Refresh()
	{
		if(mPlayer!=null)
		{

			int bossCash=mPlayer.GetBossCash();
			// Eliminate cash is monster cash plus pickup cash plus bonus cash, for example 120 +
			// 30 + 50 = 200.
			int eliminateCash=mPlayer.GetMonsterCash()+mPlayer.GetPickupCash()+mPlayer.GetBonusCash();
			int mithril=mPlayer.GetBossMithril();
			BossCash.text=bossCash.ToString();
			EliminateCash.text=eliminateCash.ToString();
			Mithril.text=mithril.ToString();
		}
	}

	// Update is called once per frame
	void Update () {
		SocialManager.UpdateHead(mSocialPlayer, HeadPortrait);
		// Local players are never polled, and polling stops once the flag is set here or by
		// SetVoidParts.
		if (voidPartsSetted == false && mPlayer != null && !mPlayer.IsLocal())
		{
			RemotePlayer remotePlayer = mPlayer as RemotePlayer;
			if (remotePlayer != null)
			{
				voidPartsSetted = remotePlayer.GetHasGotMaterialInfo();
				if (voidPartsSetted)
				{
					VoidParts.text = remotePlayer.GetCoopVoidMaterialCount().ToString();
				}
			}
		}
	}

	public void SetVoidParts(int count)
	{
		voidPartsSetted = true;
		VoidParts.text = count.ToString();
	}
	public int GetPlayerChannelID()
	{ 
		if(mPlayer!=null)
			return mPlayer.GetChannelID();
		// Returns 0 before Init.
		return 0;
	}

}
