/*
 * Backs one selectable tile on several room-setup pages. PageType picks how the tile highlights: a
 * highlight sprite and progress-bar sprite, widget alpha, or swapped background and arrow sprites.
 * Tile id 13 is tied to Lobby's EnableMutantMode and is marked unavailable while that flag is off.
 * On the win-condition page, SetWinConditionValues turns a condition and index into the display
 * strings and the numeric win value that are kept on the tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class VSRoomItemScript : MonoBehaviour
{
	public RoomPage		PageType;
	
	public	int			id;
	
	public	UISprite	Background;
	public string		UnlightBackgroundName;
	public string		HighlightBackgroundName;
	
	public	UISprite	Arrow;
	public string		UnlightArrowName;
	public string		HighlightArrowName;
	
	public UISprite		Highlight;
	
	public UISprite		MapIcon;
	
	[HideInInspector]
	public string		DisplayStringOnLabel;
	
	[HideInInspector]
	public byte			mWinCondition;
	[HideInInspector]
	public short		mWinValue;
	
	public Mode	mPVEMapMode;
	public EDifficultMode mDiffMode;
	
	public UISprite mPVP_PVE_ProcessBar; 
	
	public UISprite ModeLock;
	
	List<UIWidget> mWidgets = new List<UIWidget>();
	
	/// <summary>
	/// Starts true. It is only ever cleared, either in Awake on the quick-join PVP page or in SetID
	/// on the mode page.
	/// </summary>
	bool mIsAvailabel = true;
	
	void Awake()
	{
		if(PageType != RoomPage.ModeSelectPage)
		{
			mIsAvailabel = true;
			if(ModeLock != null)
			{
				ModeLock.gameObject.SetActive(false);
			}
		}
		
		mWidgets.Clear();
		// Caches this object's and its children's widgets once, so later SetAlpha calls reach
		// every widget present at Awake.
		foreach(UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			mWidgets.Add(widget);
		}
		
		// On the quick-join PVP page, tile 13 shows either its picture at a fixed 280 by 190 size
		// or a pixel-perfect lock sprite, depending on whether mutant mode is enabled.
		if(PageType == RoomPage.QuickJoinPVPPage && id == 13)
		{
			if(Lobby.GetInstance().EnableMutantMode)
			{
				MapIcon.spriteName = "pk_pic1";
				MapIcon.width = 280;
				MapIcon.height = 190;
			}
			else
			{
				MapIcon.spriteName = "b_lock";
				MapIcon.MakePixelPerfect();
				mIsAvailabel = false;
			}
		}
	}
	
	public void SetHighlight(bool isHighlight)
	{
		if(PageType == RoomPage.MapSelectPage || PageType == RoomPage.QuickJoinPVPPage || PageType == RoomPage.QuickJoinPVEPage)
		{
			Highlight.gameObject.SetActive(isHighlight);
			
			if(mPVP_PVE_ProcessBar != null)
			{
				mPVP_PVE_ProcessBar.spriteName = isHighlight == false ? "move_n" : "move_u";
			}
		}
		else if(PageType == RoomPage.ModeSelectPage)
		{
			// Mode tiles show their state through transparency: full opacity when highlighted,
			// half when not.
			Highlight.gameObject.SetActive(isHighlight);
			if(isHighlight)
			{
				SetAlpha(1f);
			}
			else
			{
				SetAlpha(0.5f);
			}
		}
		else
		{
		
			// Any other page swaps between the named sprite pairs. A missing Background or Arrow
			// is skipped.
			if(Background != null)
			{
				if(isHighlight)
				{
					Background.spriteName = HighlightBackgroundName;
				}
				else
				{
					Background.spriteName = UnlightBackgroundName;
				}
			}
			
			if(Arrow != null)
			{
				if(isHighlight)
				{
					Arrow.spriteName = HighlightArrowName;
				}
				else
				{
					Arrow.spriteName = UnlightArrowName;
				}
			}
		}
	}
	
	public void SetAlpha(float alpha)
	{
		foreach(UIWidget widget in mWidgets)
		{
			widget.alpha = alpha;
		}
	}
	
	void OnPress(bool isPress)
	{
		if(PageType == RoomPage.MapSelectPage || PageType == RoomPage.QuickJoinPVPPage || PageType == RoomPage.QuickJoinPVEPage)
		{
			if(isPress)
			{
				// Pressing a draggable tile asks the shared VSRoomUIScript instance to refresh its
				// drag contents.
				VSRoomUIScript.mInstance.SetNeedUpdateDragContents();
			}
		}
	}
	
	/// <summary>
	/// Overwrites id with the value index. Index 0 always means the default entry, with no unit
	/// text and mWinValue 0.
	/// </summary>
	public void SetWinConditionValues(byte winCondition, byte winValueIndex)
	{
		if(PageType != RoomPage.WinConditionSelectPage)
		{
			return;
		}
		
		mWinCondition = winCondition;
		id = winValueIndex;
		
		mWinValue = 0;
		string mWinConStr = string.Empty;
		string mWinValueStr = string.Empty;
		
		if(id == 0)
		{
			mWinConStr = string.Empty;
			mWinValueStr = LocalizationManager.GetInstance().GetString("LOC_PVP_WINCON_1");
		}
		else if(winCondition == UIConstant.SEARCH_ROOM_WIN_CONDITION[1] )
		{
			mWinConStr = LocalizationManager.GetInstance().GetString("LOC_PVP_WINCON_2");
			// The display tables are read at id - 1 and the value tables at id, so index 2 reads
			// WIN_VALUE_FOR_SCORE[1] and SEARCH_ROOM_WIN_VALUE_FOR_SCORE[2].
			mWinValueStr = UIConstant.WIN_VALUE_FOR_SCORE[id - 1];
			mWinValue = UIConstant.SEARCH_ROOM_WIN_VALUE_FOR_SCORE[id];
		}
		else if(winCondition == UIConstant.SEARCH_ROOM_WIN_CONDITION[2])
		{
			mWinConStr = LocalizationManager.GetInstance().GetString("LOC_PVP_WINCON_3");
			mWinValueStr = UIConstant.WIN_VALUE_FOR_TIMER[id - 1];
			mWinValue = UIConstant.SEARCH_ROOM_WIN_VALUE_FOR_TIMER[id];
		}
		
		DisplayStringOnLabel = mWinConStr + " " + mWinValueStr; 
		
		// The tile needs children named "Unit" and "Value" that carry UILabels. Otherwise
		// FindChild returns null and these lines throw.
		transform.FindChild("Unit").GetComponent<UILabel>().text = mWinConStr;
		transform.FindChild("Value").GetComponent<UILabel>().text = mWinValueStr;
	}
	
	public void SetMapIcon(string spriteName)
	{
		if(MapIcon != null)
		{
			MapIcon.spriteName = spriteName;
		}
	}
	
	public bool IsAvailabel()
	{
		return mIsAvailabel;
	}
	
	public void SetID(int id)
	{
		this.id = id;
		
		// On the mode page, giving a tile id 13 while mutant mode is off shows its lock and makes
		// it unavailable.
		if(PageType == RoomPage.ModeSelectPage)
		{
			if(id == 13)
			{
				if(!Lobby.GetInstance().EnableMutantMode)
				{
					if(ModeLock != null)
					{
						ModeLock.gameObject.SetActive(true);
					}
					mIsAvailabel = false;
				}
			}
		}
	}
}
