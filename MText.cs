/*
 * Reads a 16-bit count, then that many pairs of a string and a 32-bit colour value, from a binary
 * stream into two parallel arrays; Free drops both.
 */
using System;


using UnityEngine;

public class MText : IModule
{
    private String[] strData;
    private int[] nColor;

    public MText()
    {
        
    }

    public void Load(System.IO.BinaryReader br)
    {
        try
        {
            Int16 count = br.ReadInt16();

            // A count of zero or less returns early and leaves both arrays unchanged.
            if (count <= 0)
            {
                return;
            }

            strData = new String[count];
            nColor = new int[count];

            for (int i = 0; i < count; i++)
            {
                strData[i] = Res2DManager.ReadUncode(br);
                nColor[i] = br.ReadInt32();
            }
        }
        catch (Exception)
        {
        }
    }

    public void Free()
    {
        nColor = null;
        strData = null;
    }
}
