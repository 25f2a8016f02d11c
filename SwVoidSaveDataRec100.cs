/*
 * Wraps an existing SwVoidSavedata and writes or reads it through the object's public getters and
 * InitFromRemote. The record holds the type, the level, a byte count of attributes with each one's
 * id and value, then a byte count of passive skill ids followed by the ids.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class SwVoidSavedataRec100
{
	private SwVoidSavedata mSwVoidSavedate;

	public SwVoidSavedataRec100 (SwVoidSavedata swVoidSavedata)
	{
		mSwVoidSavedate = swVoidSavedata;
	}

	public void Save(BinaryWriter bw)
	{
		bw.Write((byte)mSwVoidSavedate.GetType());
		bw.Write(mSwVoidSavedate.GetLevel());
		bw.Write((byte)mSwVoidSavedate.GetAttributes().Count);
		for (int i=0; i<mSwVoidSavedate.GetAttributes().Count; ++i)
		{
			bw.Write(mSwVoidSavedate.GetAttributes()[i].id);
			bw.Write(mSwVoidSavedate.GetAttributes()[i].value);
		}
		bw.Write((byte)mSwVoidSavedate.GetPassiveSkillIds().Length);
		for (int i=0; i<mSwVoidSavedate.GetPassiveSkillIds().Length; ++i)
		{
			bw.Write(mSwVoidSavedate.GetPassiveSkillIds()[i]);
		}				
	}
	
	public void Load(BinaryReader br)
	{
		byte mType = br.ReadByte();
		byte mLevel = br.ReadByte();
		byte attributeCount = br.ReadByte();
		List<SwVoidAttribute> attributes = new List<SwVoidAttribute>();
		for (int i=0; i<attributeCount; ++i)
		{
			SwVoidAttribute attribute = new SwVoidAttribute(br.ReadByte(),br.ReadInt16());
			attributes.Add(attribute);
		}
		byte passiveSkillCount = br.ReadByte();
		short[] passiveSkillIds = new short[(int)passiveSkillCount];
		for (int i=0; i<passiveSkillCount; ++i)
		{
			passiveSkillIds[i] = br.ReadInt16();
		}
		// Loaded values pass through InitFromRemote, so the wrapped object's id is left unchanged,
		// and the skill ids fill its existing slots instead of taking this array's length.
		mSwVoidSavedate.InitFromRemote(mType, mLevel, attributes, passiveSkillIds);
	}
}
