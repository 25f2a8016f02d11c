/*
 * Shows one day's entry in the login reward strip. Init records the zero-based day index and hands
 * the entry to DailyBonusManager to fill in. Pressing the entry tells the panel to rescale the
 * strip, and once SetButton has set up the claim button, clicking it sends a login reward request.
 * SetAlpha fades every child widget gathered in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDailyLoginReward : MonoBehaviour 
{
	[HideInInspector]
	public 		int 				mIndex;
	
	public						GameObject			selectBackground;
	
	public						UISprite			icon;
	public						UILabel				amountLabel;
		
	public						UILabel				receivedLable;
	public						UISprite			receivedSprite;
	
	public						GameObject			button;
	
	/// <summary>
	/// Child widgets are gathered once in Awake, so widgets added later are not faded by SetAlpha.
	/// </summary>
	List<UIWidget>					mWidgets				=	new List<UIWidget>();
	
	void Awake()
	{
		mWidgets.Clear();
		
		foreach(UIWidget	w in GetComponentsInChildren<UIWidget>())
		{
			mWidgets.Add(w);
		}
	}

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public 		void						SetAlpha(float alpha)
	{
		foreach(UIWidget	w in mWidgets)
		{
			w.alpha									=	alpha;
		}		
	}
	
	public 		void						Init(int index)
	{
		mIndex										=	index;
		
		DailyBonusManager.GetInstance().SetInfoToUI(this);
	}
	
	void OnPress(bool isPress)
	{
		// A press starts the panel's per-frame rescale, which runs until centring finishes.
		if(isPress)
		{
			UIDailyBonus.mInstance.SetNeedUpdate();
		}
	}
	
	public 		void						UnSelect()
	{
		selectBackground.SetActive(false);
	}
	public 		void						Select()
	{
		selectBackground.SetActive(true);
	}
	
	public 		void						SetValue(int amount)
	{
		amountLabel.text = "X" + amount.ToString();
	}
	public 		void						SetIcon(string iconName)
	{
        icon.spriteName = iconName;
	}
	
	public 		void						SetButtonSprite(string buttonSpriteName)
	{
	}

	/// <summary>
	/// The button is shown in both cases: an unclaimed day keeps its collider enabled for claiming,
	/// while a claimed day disables it and shows the claimed sprite and text.
	/// </summary>
	public 		void						SetButton(bool received)
	{
		button.SetActive(true);
		
		if(!received)
		{
			button.GetComponent<Collider>().enabled						=	true;
			
			receivedLable.text											=	LocalizationManager.GetInstance().GetString("LOC_QIANDAO_BUTTON_1");
			receivedSprite.spriteName									=	"iapbtn_n";
			
			receivedSprite.gameObject.SetActive(true);
		}
		else
		{
			button.GetComponent<Collider>().enabled						=	false;
			
			button.GetComponent<UIImageButton>().normalSprite			=	"iapbtn_b";
			button.GetComponent<UIImageButton>().hoverSprite			=	"iapbtn_b";
			
			receivedLable.text											=	LocalizationManager.GetInstance().GetString("LOC_QIANDAO_BUTTON_2");
			receivedSprite.spriteName									=	"iapbtn_b";
			
			receivedSprite.gameObject.SetActive(true);
		}
		
		UIEventListener.Get(button).onClick								+=	OnButtonClick;
	}
	
	public 		void						InactiveButton()
	{
		button.SetActive(false);
	}
	
	public 		void						OnButtonClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		
		// The request carries no day index; only this entry's own button triggers it.
		if(go == button)
		{
			TryGetDailyLoginRewardRequest 	request	=	new TryGetDailyLoginRewardRequest();
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		}
	}
}
