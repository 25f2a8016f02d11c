/*
 * Holds a purchasable store item's identifier, name, description, type and texture region.
 */
using UnityEngine;

public class IAPItem
{
    public string ID
    {
        get;
        set;
    }

    public IAPName Name
    {
        get;
        set;
    }

    public string Desc
    {
        get;
        set;
    }

    public IAPType iType;

    public Rect textureRect
    {
        get;
        set;
    }
}
