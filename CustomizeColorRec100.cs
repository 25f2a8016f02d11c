/*
 * Serializes and restores the custom colour settings of four parts (head, body, hand, foot) held
 * in a shared CustomizeColorData, through a BytesBuffer. Each part is written as one count byte
 * and then one fixed-size record per entry: toggle bool, slider byte, four colour components
 * stored as shorts scaled by 100, and a mode byte. The format has no tags or field names, so Load
 * only works if it reads in exactly the order Save wrote.
 */
using UnityEngine;

public class CustomizeColorRec100
{
	/// <summary>
	/// Used by reference: Load fills this object's existing arrays in place instead of replacing
	/// them.
	/// </summary>
	private CustomizeColorData mData;
	
	public CustomizeColorRec100(CustomizeColorData data)
	{
		mData = data;
	}
	
	/// <summary>
	/// The toggle, slider and mode arrays are indexed by the same t as each colour array, so each
	/// must be at least as long as its colour array.
	/// </summary>
	public void Save(BytesBuffer bb)
	{
		// The count is stored as a single byte, so it can only express 0 to 255 entries per part.
		bb.AddByte((byte)mData.customHeadColor.Length);
		for(int t=0; t<mData.customHeadColor.Length; t++)
		{
			bb.AddBool(mData.headChangeColorToggle[t]);
			bb.AddByte(mData.headChangeColorSlideValue[t]);
			// Scaling keeps two decimals, and the cast truncates toward zero: 0.5 becomes 50 and
			// 0.123 becomes 12, which reads back as 0.12. Short limits each component to about
			// ±327.67.
			bb.AddShort((short)(mData.customHeadColor[t].x*100));
			bb.AddShort((short)(mData.customHeadColor[t].y*100));
			bb.AddShort((short)(mData.customHeadColor[t].z*100));
			bb.AddShort((short)(mData.customHeadColor[t].w*100));
			bb.AddByte(mData.headChangeColorMode[t]);
		}
		// The body section follows straight after the head entries, with its own count byte.
		bb.AddByte((byte)mData.customBodyColor.Length);
		for(int t=0; t<mData.customBodyColor.Length; t++)
		{
			bb.AddBool(mData.bodyChangeColorToggle[t]);
			bb.AddByte(mData.bodyChangeColorSlideValue[t]);
			bb.AddShort((short)(mData.customBodyColor[t].x*100));
			bb.AddShort((short)(mData.customBodyColor[t].y*100));
			bb.AddShort((short)(mData.customBodyColor[t].z*100));
			bb.AddShort((short)(mData.customBodyColor[t].w*100));
			bb.AddByte(mData.bodyChangeColorMode[t]);
		}
		bb.AddByte((byte)mData.customHandColor.Length);
		for(int t=0; t<mData.customHandColor.Length; t++)
		{
			bb.AddBool(mData.handChangeColorToggle[t]);
			bb.AddByte(mData.handChangeColorSlideValue[t]);
			bb.AddShort((short)(mData.customHandColor[t].x*100));
			bb.AddShort((short)(mData.customHandColor[t].y*100));
			bb.AddShort((short)(mData.customHandColor[t].z*100));
			bb.AddShort((short)(mData.customHandColor[t].w*100));
			bb.AddByte(mData.handChangeColorMode[t]);
		}
		bb.AddByte((byte)mData.customFootColor.Length);
		for(int t=0; t<mData.customFootColor.Length; t++)
		{
			bb.AddBool(mData.footChangeColorToggle[t]);
			bb.AddByte(mData.footChangeColorSlideValue[t]);
			bb.AddShort((short)(mData.customFootColor[t].x*100));
			bb.AddShort((short)(mData.customFootColor[t].y*100));
			bb.AddShort((short)(mData.customFootColor[t].z*100));
			bb.AddShort((short)(mData.customFootColor[t].w*100));
			bb.AddByte(mData.footChangeColorMode[t]);
		}
	}
	
	/// <summary>
	/// Each section trusts its stored count and writes to indices 0 to len-1, so mData's arrays
	/// must already be at least that long.
	/// </summary>
	public void Load(BytesBuffer bb)
	{
		byte len = 0;
		
		len = bb.ReadByte();
		for(int t=0; t<len; t++)
		{
			mData.headChangeColorToggle[t] = bb.ReadBool();
			mData.headChangeColorSlideValue[t] = bb.ReadByte();
			short x = bb.ReadShort();
			short y = bb.ReadShort();
			short z = bb.ReadShort();
			short w = bb.ReadShort();
			
			// Dividing by 100.0f reverses the Save scaling, turning a stored 50 back into 0.5.
			mData.customHeadColor[t] = new Vector4(x/100.0f, y/100.0f, z/100.0f, w/100.0f);
			
			mData.headChangeColorMode[t] = bb.ReadByte();
		}
		
		len = bb.ReadByte();
		for(int t=0; t<len; t++)
		{
			mData.bodyChangeColorToggle[t] = bb.ReadBool();
			mData.bodyChangeColorSlideValue[t] = bb.ReadByte();
			short x = bb.ReadShort();
			short y = bb.ReadShort();
			short z = bb.ReadShort();
			short w = bb.ReadShort();
			
			mData.customBodyColor[t] = new Vector4(x/100.0f, y/100.0f, z/100.0f, w/100.0f);
			
			mData.bodyChangeColorMode[t] = bb.ReadByte(); 
		}
		
		len = bb.ReadByte();
		for(int t=0; t<len; t++)
		{
			mData.handChangeColorToggle[t] = bb.ReadBool();
			mData.handChangeColorSlideValue[t] = bb.ReadByte();
			short x = bb.ReadShort();
			short y = bb.ReadShort();
			short z = bb.ReadShort();
			short w = bb.ReadShort();
			
			mData.customHandColor[t] = new Vector4(x/100.0f, y/100.0f, z/100.0f, w/100.0f);
			
			mData.handChangeColorMode[t] = bb.ReadByte();
		}
		
		// The foot section is last, so any further data in the buffer starts after its final mode
		// byte.
		len = bb.ReadByte();
		for(int t=0; t<len; t++)
		{
			mData.footChangeColorToggle[t] = bb.ReadBool();
			mData.footChangeColorSlideValue[t] = bb.ReadByte();
			short x = bb.ReadShort();
			short y = bb.ReadShort();
			short z = bb.ReadShort();
			short w = bb.ReadShort();
			
			mData.customFootColor[t] = new Vector4(x/100.0f, y/100.0f, z/100.0f, w/100.0f);
			
			mData.footChangeColorMode[t] = bb.ReadByte();
		}
	}
}
