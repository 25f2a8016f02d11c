/*
 * Runs one loot spawn point. A manager calls UpdateByManager, and once the point is empty and its
 * respawn time has passed, CreatePickUp picks a random pickUpList entry. Offline, the item is
 * spawned at once and the point joins the manager's queue. Online, only a request is sent, and the
 * overload taking an id builds the item from the reply. setManager must run first, since mManager
 * is used unchecked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class DynamicPickUpInfo
{
	public LootType m_LootType;
	public float	Param1;
	public float	Param2;
}
public class DynamicPickUpScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}//void Start ()

	// Update is called once per frame
	void Update () {
	}//void Update ()

	public void UpdateByManager()
	{
		// timeToReSpawn starts at 0, so the first managed update spawns unless ResetWithNoSpawn
		// pushed it forward.
		if (!hasItem && Time.time > timeToReSpawn)
		{
			CreatePickUp();
		}
	}

	public int CreatePickUp()
	{
		if (pickUpList.Count == 0)
		{
			// An empty list disables the component and returns -1 without spawning.
			this.enabled = false;
			return -1;
		}

		if (m_Type == PickUpType.FIXED || m_Type == PickUpType.RANDOM)
		{
			// Set before any online request, so later updates send no second request while a reply
			// is pending. KILL_STREAK points leave the flag unchanged.
			hasItem = true;
		}
		
		int randomNum = 0;

		if (GameApp.GetInstance().GetGameMode().IsSingle())
		{
			// Links are cleared so the point enters the queue without stale neighbours.
			previous = null;
			next = null;
			
			// The upper bound is exclusive, so with 3 entries the index is 0, 1 or 2.
			randomNum = UnityEngine.Random.Range (0, pickUpList.Count);
			
			pickUpInfoId = (byte)randomNum;
			GameWorld world = GameApp.GetInstance().GetGameWorld();
			if (world != null)
			{			
				mItem = world.CreatePickUp(pickUpList[pickUpInfoId].m_LootType, this.gameObject.transform.position,
				                           pickUpList[pickUpInfoId].Param1,pickUpList[pickUpInfoId].Param2,0, this);
			}
			mManager.SetInQueue(this);
		}

		else
		{
			randomNum = UnityEngine.Random.Range (0, pickUpList.Count);
			ItemSpawnInRandomRequest req = new ItemSpawnInRandomRequest(this.IdInOnlineMode ,(byte)randomNum);
			GameApp.GetInstance().GetNetworkManager().SendRequest(req);
		}
		return randomNum;
	}

	/// <summary>
	/// Handles the server reply: pickupID indexes pickUpList, and id replaces the offline 0. It
	/// does not call SetInQueue.
	/// </summary>
	public void CreatePickUp(Byte pickupID, short id)
	{
		previous = null;
		next = null;

		hasItem = true;
		
		pickUpInfoId = pickupID;
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		if (world != null)
		{
			mItem = world.CreatePickUp(pickUpList[pickupID].m_LootType, this.gameObject.transform.position,
			                           pickUpList[pickupID].Param1, pickUpList[pickupID].Param2, id, this);
		}
		
		if(mItem != null)
			Debug.Log("Spawn pickup in point " + this.IdInOnlineMode + " from response. gameobj is " + mItem.name + ", current num = " + this.mManager.randomPickUpCount);
	}


	
	public void ItemPickUp()
	{
		hasItem = false;

		if (m_Type == PickUpType.FIXED)
		{
			// With Time.time 40 and an interval of 15, the point respawns after 55.
			timeToReSpawn = Time.time + timeOfCreateFixedInterval;
		}
		else if (m_Type == PickUpType.RANDOM)
		{
			ReQueueBecauseDelete();
		}
	}


	public bool isHasItem()
	{
		return hasItem;
	}

	public void SetPrevious(DynamicPickUpScript theNew)
	{
		previous = theNew;
	}

	public DynamicPickUpScript GetPrevious()
	{
		return previous;
	}

	public void SetNext(DynamicPickUpScript theNew)
	{
		next = theNew;
	}

	public DynamicPickUpScript GetNext()
	{
		return next;
	}

	/// <summary>
	/// Points each neighbour at the other. At the tail or head, the manager's last or first moves
	/// to the neighbour. The count is always decremented.
	/// </summary>
	public void ReQueueBecauseDelete()
	{
		if (next != null)
		{
			next.SetPrevious(previous);
		}
		else
		{
			if (previous != null)
			{
				previous.SetNext(null);
			}
			
			mManager.SetLast(previous);
		}

		if (previous != null)
		{
			previous.SetNext(next);
		}
		else
		{
			if (next != null)
			{
				next.SetPrevious(null);
			}
			mManager.SetFirst(next);
		}
		mManager.randomPickUpCount--;

	}//public void ReQueueBecauseDelete()

	 public void setManager (RandomPickUpManagerScript manager)
	 {
		mManager = manager;
	 }

	public void DestoryItem()
	{
		if (mItem != null)
		{
			Debug.Log("Destroy " + mItem.name + " in point " + this.IdInOnlineMode);
			mItem.SetActive(false);
		}
		
		// Unlinks for every point type, not only random ones.
		ReQueueBecauseDelete();
		
		hasItem = false;
	}
	
	public void SetTimeInterval(float  time)
	{
		// Only takes effect while the interval is 0, so an inspector value wins.
		if (timeOfCreateFixedInterval == 0)
		{
			timeOfCreateFixedInterval = time;
		}
	}
	public void ResetWithNoSpawn()
	{
		timeToReSpawn = Time.time + timeOfCreateFixedInterval;
	}


	 public Byte	GetPickUpInfoId()
	 {
		 return pickUpInfoId;
	 }

	 public ItemScript GetItemScript()
	 {
		 if (mItem == null)
		 {
			return null;
		 }

		 if (mItem.GetComponent<ItemScript>() != null)
		 {
			 return mItem.GetComponent<ItemScript>();
		 }
		 return null;
	 }

	public enum PickUpType
	{
		FIXED,
		RANDOM,
		KILL_STREAK,
	};
	public PickUpType m_Type = PickUpType.FIXED;
	public List<DynamicPickUpInfo> pickUpList;
	public  float timeOfCreateFixedInterval;

	[NonSerialized]
	public byte IdInOnlineMode;
	/// <summary>
	/// Time.time after which UpdateByManager may spawn again.
	/// </summary>
	private float timeToReSpawn;
	private bool hasItem;
	// Cache For return value defines the currently hold item pick up by player

	private GameObject mItem;
	private DynamicPickUpScript previous;
	private DynamicPickUpScript next;
	private RandomPickUpManagerScript mManager;

	private byte pickUpInfoId;
		
}//public class DynamicPickUpScript : MonoBehaviour
