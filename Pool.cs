/*
 * Recycles GameObjects by name through one shared instance: Allocate hands out a free inactive
 * object for that name or creates one, and Deallocate deactivates it and puts it back on that
 * name's free list. mUsed maps each handed-out object to its name so Deallocate knows which list
 * it joins, and mExpire holds release times for objects allocated with a life.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool
{
	protected static Pool mInstance;

	protected Dictionary<string, List<GameObject>> mFree = new Dictionary<string, List<GameObject>>();
	protected Dictionary<GameObject, string> mUsed = new Dictionary<GameObject, string>();
	protected Dictionary<GameObject, float> mExpire = new Dictionary<GameObject, float>();

	public static Pool sGetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new Pool();
		}
		return mInstance;
	}

	public static GameObject sAllocate(string name)
	{
		return sGetInstance().Allocate(name, Vector3.zero, Vector3.forward);
	}

	public static GameObject sAllocate(string name, Vector3 position)
	{
		return sGetInstance().Allocate(name, position, Vector3.forward);
	}

	public static GameObject sAllocate(string name, Vector3 position, Vector3 forward)
	{
		return sGetInstance().Allocate(name, position, forward);
	}

	public static GameObject sAllocate(string name, Vector3 position, float life)
	{
		GameObject obj = sGetInstance().Allocate(name, position, Vector3.forward);
		// Expiry is checked only at the start of a later Allocate call; with life 2 at time 10 the
		// object is released by the first Allocate at or after time 12.
		sGetInstance().mExpire[obj] = Time.time + life;
		return obj;
	}

	/// <summary>
	/// All objects are allocated before any is released, so each pass creates a new instance
	/// instead of reusing the one just freed.
	/// </summary>
	public void PreAllocate(string name, int count)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			list.Add(Allocate(name, Vector3.zero, Vector3.forward));
		}
		foreach (GameObject obj in list)
		{
			Deallocate(obj);
		}
	}

	public GameObject Allocate(string name)
	{
		return Allocate(name, Vector3.zero, Vector3.forward);
	}

	public GameObject Allocate(string name, Vector3 position)
	{
		return Allocate(name, position, Vector3.forward);
	}

	public GameObject Allocate(string name, Vector3 position, Vector3 forward)
	{
		List<GameObject> expired = new List<GameObject>();
		foreach (KeyValuePair<GameObject, float> pair in mExpire)
		{
			if (pair.Value <= Time.time)
			{
				expired.Add(pair.Key);
			}
		}
		foreach (GameObject old in expired)
		{
			mExpire.Remove(old);
			Deallocate(old);
		}
		GameObject obj = null;
		List<GameObject> free;
		if (mFree.TryGetValue(name, out free))
		{
			// Entries that now compare equal to null, such as destroyed objects, are dropped; if
			// the list runs out a new object is created below.
			while (free.Count > 0 && obj == null)
			{
				obj = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
		}
		if (obj == null)
		{
			GameObject prefab = Resources.Load(name) as GameObject;
			// Without a prefab of that name under Resources, an empty GameObject with that name is
			// made.
			obj = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject(name);
		}
		obj.transform.position = position;
		if (forward != Vector3.zero)
		{
			obj.transform.forward = forward;
		}
		obj.SetActive(true);
		mUsed[obj] = name;
		return obj;
	}

	public void Deallocate(GameObject obj)
	{
		string name;
		// Objects not handed out by this pool, or already returned, are ignored, so one object
		// cannot land twice on a free list.
		if (obj == null || !mUsed.TryGetValue(obj, out name))
		{
			return;
		}
		mUsed.Remove(obj);
		obj.SetActive(false);
		if (!mFree.ContainsKey(name))
		{
			mFree[name] = new List<GameObject>();
		}
		mFree[name].Add(obj);
	}
}
