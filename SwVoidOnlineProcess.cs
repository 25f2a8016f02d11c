/*
 * Turns server responses about voids and their materials into local state and UI updates. Most
 * handlers follow one shape. They clear the waiting indicator on CustomizeUIScript and skip the
 * work when the response is null. On SwErrorCode.SUCCESS they write material counts and void
 * records into the UserState from GameApp, then tell SwVoidMenuScript to refresh; any other result
 * code goes to UIMsgBox as an error message. Purchase checks report to IapScript instead, while
 * the drop and reward handlers feed SwVoidDataManager, the game world and the analysis and
 * achievement counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidOnlineProcess
{
	/// <summary>
	/// Create SwVoid response.
	/// </summary>
	public static void SwVoidCreateResponse(SwVoidCreateResponseData data)
	{
		// Called before the null check, so the waiting indicator is cleared even when no response
		// data arrived.
		CustomizeUIScript.mInstance.StopWaiting();

		if(data != null)
		{
			SwVoidMenuScript.mInstance.OnlineWait.SetActive(false);
			if(data.result == SwErrorCode.SUCCESS)
			{
				UserState state = GameApp.GetInstance().GetUserState();
				SwVoidSavedata saveData = new SwVoidSavedata(data.swVoid);
				
				state.AddNewSwVoid(data.swVoid.id,saveData);
				
				foreach(SwVoidMaterialResponseData temp in data.materialArray)
				{
					state.SetMaterialNumber(temp.type,temp.number);
				}

				// The new void is taken to sit at the end of swVoidList: with three voids after
				// adding, the focus goes to index 2. The focus is set before Refresh and
				// AutoEquipNewVoid run.
				SwVoidMenuScript.mInstance.SetFocusIndex(state.swVoidList.Count-1);
				SwVoidMenuScript.mInstance.Refresh(ESwVoidMenuTabState.VOID_TAB);
				SwVoidMenuScript.mInstance.AutoEquipNewVoid();

				state.AnalysisManager.ProduceVoid(data.swVoid.type);
			}
			else
			{
				UIMsgBox.instance.ShowErrorCodeMessage(data.result);
			}
		}
		// Runs on every path, a null response included.
		SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
	}
	/// <summary>
	/// Get SwVoid Data response.
	/// </summary>
	public static void SwVoidGetDataResponse(SwVoidGetDataResponseData data)
	{
		CustomizeUIScript.mInstance.StopWaiting();
			
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				UserState state = GameApp.GetInstance().GetUserState();

				// Read before ClearAllSwVoidData so the same value can be handed back to
				// ChangeEquipedSwVoid once the list is rebuilt from the response.
				int tempIndex = state.SwVoidIdInUsing;
				state.ClearAllSwVoidData();

				// Counts are written as the numbers the server sent, replacing the local totals
				// rather than adding to them.
				foreach(SwVoidMaterialResponseData temp in data.materialArray)
				{
					state.SetMaterialNumber(temp.type,temp.number);
				}
				foreach(SwVoidResponseData tempData in data.swVoidArray)
				{               
					SwVoidSavedata saveData = new SwVoidSavedata(tempData);
					state.AddNewSwVoid(tempData.id,saveData);
				}
				state.ChangeEquipedSwVoid(tempIndex);
				CustomizeUIScript.mInstance.ShowSwVoidMenu();
				state.swvoidCountLimit = data.swVoidCountLimit;
			}
			else
			{
                Debug.Log(data.result);
				UIMsgBox.instance.ShowErrorCodeMessage(data.result);
			}
		}

		// Both checks guard this refresh, because it also runs after a failed or null response and
		// the menu instance may not exist.
		if(SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.GetLastCenterIcon() != null)
		{
			SwVoidMenuScript.mInstance.GetLastCenterIcon().Refresh();
		}
	}
	/// <summary>
	/// SwVoid Upgrade response.
	/// </summary>
	public static void SwVoidUpgradeResponse(SwVoidUpgradeResponseData data)
	{
		CustomizeUIScript.mInstance.StopWaiting();
		// Called before the result is inspected, so it also runs for a null response; the create
		// handler calls it last instead.
		SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				UserState state = GameApp.GetInstance().GetUserState();

				foreach(SwVoidMaterialResponseData temp in data.materialArray)
				{
					state.SetMaterialNumber(temp.type,temp.number);
				}

				SwVoidMenuScript.mInstance.ReceiveUpgradeInfo(data.newAttributeArray);
			}
			else
			{
				UIMsgBox.instance.ShowErrorCodeMessage(data.result);
			}
		}
	}
	/// <summary>
	/// SwVoid upgrade confirm response.
	/// </summary>
	public static void SwVoidUpgradeConfirmResopnse(SwVoidUpgradeConfirmResponseData data)
	{
		CustomizeUIScript.mInstance.StopWaiting();
		SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				SwVoidMenuScript.mInstance.ReceiveConfirmUpgrade(data.swVoid);
			}
			else
			{
				UIMsgBox.instance.ShowErrorCodeMessage(data.result);
			}
		}
	}
	/// <summary>
	/// SwVoid resolve response.
	/// </summary>
	public static void SwVoidResolveResponse(SwVoidResolveResponseData data)
	{
		CustomizeUIScript.mInstance.StopWaiting();
		SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				UserState state = GameApp.GetInstance().GetUserState();

				foreach(SwVoidMaterialResponseData temp in data.materialArray)
				{
					state.SetMaterialNumber(temp.type,temp.number);
					// Every material returned by resolving a void is also flagged as new.
					state.SetMaterialIsNew(temp.type,true);
				}

				SwVoidMenuScript.mInstance.ReceiveResolveInfo(data.resolvedVoidId);
				SwVoidMenuScript.mInstance.ShowRewardInfo(data.returnMaterials);
			}
			else
			{
				UIMsgBox.instance.ShowErrorCodeMessage(data.result);
			}
		}
	}
	/// <summary>
	/// SwVoid get random drop response.
	/// </summary>
	public static void SwVoidGetRandomDropResponse(SwVoidGetRandomDropResponseData data)
	{
		// No waiting indicator is cleared here; a null response and a failure result both end in
		// NoMaterialDrop.
		if(data != null)
		{
			// 有掉落
			if(data.result == SwErrorCode.SUCCESS)
			{
				SwVoidDataManager.GetInstance().SetDropMaterialInfo(data.dropRoundArray,data.dropTypeArray,data.dropBossArray);
			}
			// 无掉落
			else
			{
				SwVoidDataManager.GetInstance().NoMaterialDrop();
			}
		}
		else
		{
			SwVoidDataManager.GetInstance().NoMaterialDrop();
		}
	}

	/// <summary>
	/// SwVoid get reward response.
	/// </summary>
	public static void SwVoidGetRewardResponse(SwVoidGetRewardResponseData data)
	{
		if(GameApp.GetInstance().GetGameWorld()!=null)
		{
			// Stored even when data is null or failed, so the world holds whatever the latest
			// reply was.
			GameApp.GetInstance().GetGameWorld().VoidRewardData = data;
		}

		// Each entry counts as one material: with three entries the PVE stage info gets three
		// AddSwVoidMat calls and the achievement counter adds 3.
		if(data!=null && data.result==SwErrorCode.SUCCESS && data.materialTypeArray!=null && data.materialTypeArray.Length != 0)
		{
			foreach(var type in data.materialTypeArray)
			{
				GameApp.GetInstance().GetUserState().AnalysisManager.GetCurrentPVEStageInfo().AddSwVoidMat(type);
				GameApp.GetInstance().GetUserState().SetMaterialIsNew(type,true);
			}
			GameApp.GetInstance().GetUserState().Achievement.AddVoidMat(data.materialTypeArray.Length);
		}
	}
	/// <summary>
	/// SwVoid get first boss static materials response.
	/// </summary>
	public static void GetFirstBossStaticMaterialsResponse(SwVoidGetFirstBossStaticMaterialsResponseData data)
	{
		UIMsgBox.instance.CloseMessage();
		
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				GameApp.GetInstance().GetUserState().SetHasGetFirstBossVoidMaterials(true);
			}
			// Runs for any non-null response, success or not, so the void data is fetched again;
			// only success sets the first-boss flag.
			SwVoidMenuScript.GetSwVoidDataFromServer(true);
		}
	}
	/// <summary>
	/// SwVoid add slot response.
	/// </summary>
	public static void SwVoidAddSlotResponse(SwVoidAddSlotResponseData data)
	{
		CustomizeUIScript.mInstance.StopWaiting();
		if(data != null && data.result == SwErrorCode.SUCCESS)
		{
			GameApp.GetInstance().GetUserState().swvoidCountLimit = data.newSlotCount;
			// The price is derived from the new slot count, and the same amount is both charged
			// and added to the mithril analysis total; a SyncMithrilRequest then goes out only
			// while connected.
			GameApp.GetInstance().GetUserState().BuyWithMithril(SwVoidDataManager.CostOfBuyNewSlot(data.newSlotCount));

            GameApp.GetInstance().GetUserState().AnalysisManager.mithrilInfo.SwVoidSlotCost += SwVoidDataManager.CostOfBuyNewSlot(data.newSlotCount);

			if(GameApp.GetInstance().IsConnectedToServer ())
			{
				SyncMithrilRequest request = new SyncMithrilRequest();
				GameApp.GetInstance().GetNetworkManager().SendRequest (request);
			}
		}
		// Runs whatever the outcome, guarded because the menu instance may be absent.
		if(SwVoidMenuScript.mInstance!=null)
		{
			SwVoidMenuScript.mInstance.RefreshCountLimit();
		}
	}
	/// <summary>
	/// SwVoid check server response.
	/// </summary>
	public static void SwVoidCheckServerResponse(SwVoidCheckServerResponseData data)
	{
		// Three outcomes reach IapScript: success, a failing result code, or IAPFailed for a null
		// response; each is skipped when IapScript has no instance.
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				if(IapScript.mInstance!=null)
				{
					IapScript.mInstance.VoidServerCheckSuccess();
				}
			}
			else
			{
				if(IapScript.mInstance!=null)
				{
					IapScript.mInstance.IAPFailedInVoidServer(data.result);
				}
			}
		}
		else
		{
			if(IapScript.mInstance!=null)
			{
				IapScript.mInstance.IAPFailed();
			}
		}
	}

	/// <summary>
	/// SwVoid show chest reward.
	/// </summary>
	public static void SwVoidShowChestReward(SwVoidIapChestResponseData data)
	{
		if(data != null)
		{
			if(data.result == SwErrorCode.SUCCESS)
			{
				// Unlike the other handlers, the chest list holds amounts to add: a material at 4
				// with a reward of 3 becomes 7.
				foreach(KeyValuePair<short,short> temp in data.materialList)
				{
					GameApp.GetInstance().GetUserState().SetMaterialIsNew(temp.Key,true);
					short materialNumber = GameApp.GetInstance().GetUserState().GetMaterialNumber(temp.Key);
					materialNumber += temp.Value;
					GameApp.GetInstance().GetUserState().SetMaterialNumber(temp.Key,materialNumber);
				}
				
				if(IapScript.mInstance!=null)
				{
					IapScript.mInstance.ShowRewardInfo(data.materialList);
				}
			}
			else
			{
                // A failed chest response is only logged; no message box or IapScript call
                // follows.
                Debug.Log(data.result);
			}
		}
	}

	public static void NotRegistedInfo()
	{

	}

	public static void NotRegistedMessage()
	{
        UIMsgBox.instance.ShowMessage((UIMsgListener)CustomizeUIScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_CUSTOMIZE_VOID_ERROR"), (byte)8, (byte)23);
	}
}
