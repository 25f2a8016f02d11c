/*
 * Reuses GameObjects made from a prefab, or empty named objects when there is no prefab.
 * CreateObject revives the first inactive entry, or makes a new one when none is free.
 * AutoDestruct, when called, either deactivates or destroys active entries older than the life
 * time. Objects and their start times sit in two parallel lists that must keep the same indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool
{
	/// <summary>
	/// When true, expired objects are deactivated for reuse; when false they are destroyed and
	/// removed.
	/// </summary>
	public bool Recycle = true;
	public bool doNotDestruct;
	/// <summary>
	/// When false, entry 0 is never handed out again by CreateObject.
	/// </summary>
	public bool CanUseFirstOne = true;

	protected string mName;
	protected GameObject mPrefab;
	protected float mLife;
	protected GameObject mRoot;
	protected List<GameObject> mObjects = new List<GameObject>();
	/// <summary>
	/// Index i here is the last activation time of mObjects[i]; every add and remove touches both
	/// lists.
	/// </summary>
	protected List<float> mCreateTimes = new List<float>();

	/// <summary>
	/// Pre-creates initNum inactive objects. Call SetRoot first if they should be parented, because
	/// later SetRoot calls do not reparent existing entries.
	/// </summary>
	public void Init(string name, GameObject prefab, int initNum, float life)
	{
		mName = name;
		mPrefab = prefab;
		mLife = life;
		for (int i = 0; i < initNum; i++)
		{
			GameObject obj = NewObject(Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
		}
	}

	public void SetRoot(GameObject root)
	{
		mRoot = root;
	}

	protected GameObject NewObject(Vector3 position, Quaternion rotation)
	{
		GameObject obj = mPrefab != null ? Object.Instantiate(mPrefab, position, rotation) as GameObject : new GameObject(mName);
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		if (mRoot != null)
		{
			obj.transform.parent = mRoot.transform;
		}
		mObjects.Add(obj);
		mCreateTimes.Add(Time.time);
		return obj;
	}

	public GameObject CreateObject(Vector3 position, Vector3 dir)
	{
		return CreateObject(position, dir, Quaternion.identity);
	}

	public GameObject CreateObject(Vector3 position, Vector3 dir, Quaternion rotation)
	{
		// A non-zero dir overrides the rotation argument.
		Quaternion rot = dir != Vector3.zero ? Quaternion.LookRotation(dir) : rotation;
		for (int i = 0; i < mObjects.Count; i++)
		{
			GameObject obj = mObjects[i];
			// Null entries are skipped here but only removed by AutoDestruct.
			if (obj != null && !obj.activeSelf && (CanUseFirstOne || i > 0))
			{
				obj.transform.position = position;
				obj.transform.rotation = rot;
				obj.SetActive(true);
				// Reuse restarts the entry's age.
				mCreateTimes[i] = Time.time;
				return obj;
			}
		}
		return NewObject(position, rot);
	}

	public void AutoDestruct()
	{
		if (doNotDestruct)
		{
			return;
		}
		// The loop walks backward so RemoveAt does not skip the next entry.
		for (int i = mObjects.Count - 1; i >= 0; i--)
		{
			// Example: with life 2 and an object started at 10, at time 12.5 its age is 2.5 > 2,
			// so it expires.
			GameObject obj = mObjects[i];
			if (obj == null)
			{
				mObjects.RemoveAt(i);
				mCreateTimes.RemoveAt(i);
			}
			else if (obj.activeSelf && Time.time - mCreateTimes[i] > mLife)
			{
				if (Recycle)
				{
					obj.SetActive(false);
				}
				else
				{
					Object.Destroy(obj);
					mObjects.RemoveAt(i);
					mCreateTimes.RemoveAt(i);
				}
			}
		}
	}
}
