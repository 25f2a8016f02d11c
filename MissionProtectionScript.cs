/*
 * Editor data for a protected item: its type, maximum Hp, a resource path for its prefab, and
 * whether it moves along parallel path-point, speed and wait-time lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionProtectionScript : MonoBehaviour
{
    /*
     * 被保護物件放這個Script，設定如果物件可以活動
     * 本身跟移動路線相關的都會移過去
    **********************/

    public bool Movable;
    public EProtectionItemType Type;
	public int MaxHP = 100;

	// resource path for protection item
	public string Prefab = String.Empty;

    //移動用的資料
    public float Speed = 2.0f;
    public List<GameObject> PathPoints = new List<GameObject>(); // 輸入被保護物件的位置
    public List<float> SpeedValues = new List<float>();
    public List<float> WaitTime = new List<float>();
}
