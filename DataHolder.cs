/*
 * Holds a raw data buffer read from a binary stream and a material reference, each with Free to
 * release what it holds.
 */
using System;
using UnityEngine;

public class UnitFile
{
    private Byte[] byData;

    public UnitFile()
	{
        
	}
    

    /// <summary>
    /// Returns true whenever LoadData returns; an exception from it is not caught here.
    /// </summary>
    public bool Load(System.IO.BinaryReader br)
    {
        bool _return = false;
        byData = (Byte[])(Res2DManager.LoadData(br, 0, 3));
        _return = true;
        return _return;
    }

    public void Free()
    {
        byData = null;
    }
};


public class UnitMaterial
{
    private String strName;
    private Material material;

    public UnitMaterial()
	{
            
	}

    public bool Load(String name)
    {
        return true;
    }



    public Material GetMaterial()
    {
        return material;
    }

    public void Free()
    {
        material = null;
        strName = String.Empty;
    }
}
