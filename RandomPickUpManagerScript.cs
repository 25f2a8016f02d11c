/*
 * Owns the dynamic pickup points under its object, drives their updates where this client is
 * single-player or the master, and keeps random pickups in a linked queue capped at
 * maxRandomPickUpCount. Points are numbered by their child order, and that number is the id online
 * messages use to spawn items and rebuild the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomPickUpManagerScript : MonoBehaviour
{
	public static RandomPickUpManagerScript instance;

	public int maxRandomPickUpCount = 3;
	public int randomPickUpCount;

	protected List<DynamicPickUpScript> mPoints = new List<DynamicPickUpScript>();
	protected DynamicPickUpScript mFirst;
	protected DynamicPickUpScript mLast;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	void Start()
	{
		mPoints.Clear();
		foreach (DynamicPickUpScript point in GetComponentsInChildren<DynamicPickUpScript>(true))
		{
			point.setManager(this);
			// The index in mPoints is the online id, so every client needs the same child order
			// for ids to match.
			point.IdInOnlineMode = (byte)mPoints.Count;
			mPoints.Add(point);
		}
	}

	void Update()
	{
		if (!GameApp.GetInstance().GetGameMode().IsSingle() && !Lobby.GetInstance().IsMasterPlayer)
		{
			return;
		}
		foreach (DynamicPickUpScript point in mPoints)
		{
			if (point == null || !point.enabled)
			{
				continue;
			}
			// Once the cap is reached, empty random points stop updating, while ones already
			// holding an item keep going.
			if (point.m_Type == DynamicPickUpScript.PickUpType.RANDOM && randomPickUpCount >= maxRandomPickUpCount && !point.isHasItem())
			{
				continue;
			}
			point.UpdateByManager();
		}
	}

	public void SetFirst(DynamicPickUpScript first)
	{
		mFirst = first;
	}

	public void SetLast(DynamicPickUpScript last)
	{
		mLast = last;
	}

	public void SetInQueue(DynamicPickUpScript point)
	{
		if (point.m_Type != DynamicPickUpScript.PickUpType.RANDOM)
		{
			return;
		}
		point.SetPrevious(mLast);
		point.SetNext(null);
		if (mLast != null)
		{
			mLast.SetNext(point);
		}
		else
		{
			mFirst = point;
		}
		mLast = point;
		randomPickUpCount++;
		// With the default cap of 3, queuing a fourth pickup pushes the count to 4 and destroys
		// the item at the head of the queue.
		if (randomPickUpCount > maxRandomPickUpCount && mFirst != null)
		{
			mFirst.DestoryItem();
		}
	}

	public List<DynamicPickUpScript> GetAvailablePickupPoints()
	{
		List<DynamicPickUpScript> list = new List<DynamicPickUpScript>();
		foreach (DynamicPickUpScript point in mPoints)
		{
			if (point != null && point.isHasItem() && point.GetItemScript() != null)
			{
				list.Add(point);
			}
		}
		return list;
	}

	public void SpawnItemWithPointPickUpID(short sequenceID, byte pointID, byte pickupID, bool sendRequest)
	{
		if (pointID < mPoints.Count)
		{
			mPoints[pointID].CreatePickUp(pickupID, sequenceID);
		}
	}

	public void SpawnItemFromOnlineForTheFirstTime(List<pickUpPointInfo> pickUpInfoList, List<byte> randomPickUpQueue)
	{
		foreach (pickUpPointInfo info in pickUpInfoList)
		{
			SpawnItemWithPointPickUpID(info.itemId, info.idInOnline, info.pickUpInfoId, false);
		}
		foreach (byte id in randomPickUpQueue)
		{
			// Ids beyond the point list are skipped; the rest are queued in the order received.
			if (id < mPoints.Count)
			{
				SetInQueue(mPoints[id]);
			}
		}
	}
}
