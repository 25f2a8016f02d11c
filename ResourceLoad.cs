/*
 * A shared cache of prefabs loaded from Resources by name. The first Load of a name loads and
 * stores the object, and later calls with that name return the stored one.
 */
using UnityEngine;
using System.Collections;
using System;

class ResourceLoad
{    
	protected Hashtable resources = new Hashtable();

	protected static ResourceLoad instance = new ResourceLoad();

	public static ResourceLoad GetInstance() 
	{
		return instance;
	}
    public  GameObject Load(string resName)
    {
        if (!resources.Contains(resName))
        {
            Debug.Log("new resource load:" + resName);
            GameObject res = Resources.Load(resName) as GameObject;
            resources.Add(resName, res);
        }
        return resources[resName] as GameObject;
    }

}
