/*
 * Displays one reward tile in the daily bonus reward popup. Init passes the reward type, id and
 * value to DailyBonusManager to fill the tile, and the setters show its icon, rarity mark, amount
 * and name.
 */
using UnityEngine;

public class UIDailyRewardInfo : MonoBehaviour
{
	public					UISprite				iapIcon;
	public					UISprite				shareIcon;
	public					UISprite				weaponIcon;
	public					UILabel					amountLabel;
	public					UILabel					nameLabel;
	public					UISprite				rarity;

	void Start ()
	{
		
	}
	
	void Update () 
	{
	
	}
	
	public 		void		Init(byte rewardType, short rewardId, int rewardValue)
	{
		DailyBonusManager.GetInstance().SetInfoToUIRewardInfo(this, rewardType, rewardId, rewardValue);
	}
	
	/// <summary>
	/// Exactly one of the three icon sprites stays visible: currency types use iapIcon, item types
	/// use shareIcon, and every other type uses weaponIcon, which is also resized to its sprite's
	/// native size.
	/// </summary>
	public 		void		SetIcon(string	iconName, byte rewardType)
	{
		if(rewardType == (byte)DailyRewardType.CURRENCY_DIAMOND
			|| rewardType == (byte)DailyRewardType.CURRENCY_GOLD)
		{
			iapIcon.gameObject.SetActive(true);
			shareIcon.gameObject.SetActive(false);
			weaponIcon.gameObject.SetActive(false);
			
			iapIcon.spriteName												=	iconName;
		}
		else if(rewardType == (byte)DailyRewardType.ITEM || rewardType == (byte)DailyRewardType.BINGOITEM)
		{
			iapIcon.gameObject.SetActive(false);
			shareIcon.gameObject.SetActive(true);
			weaponIcon.gameObject.SetActive(false);
			
			shareIcon.spriteName												=	iconName;
		}
		else
		{
			iapIcon.gameObject.SetActive(false);
			shareIcon.gameObject.SetActive(false);
			weaponIcon.gameObject.SetActive(true);
			
			weaponIcon.spriteName												=	iconName;
			weaponIcon.MakePixelPerfect();
			
		}
	}
	
	public 		void		SetRarity(bool isShow, string	spriteName)
	{
		// When isShow is false the rarity sprite is only hidden, and its sprite name is left
		// unchanged.
		if(isShow)
		{
			rarity.gameObject.SetActive(true);
			rarity.spriteName													=	spriteName;
		}
		else
		{
			rarity.gameObject.SetActive(false);
		}
	}
	
	public 		void		SetValue(int amount)
	{
		amountLabel.text											=	"X" + amount.ToString();
	}
	
	public 		void		SetName(string rewardName)
	{
		nameLabel.text												=	rewardName;
	}
}
