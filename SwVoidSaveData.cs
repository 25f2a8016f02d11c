/*
 * Holds one void's type, level, attributes and passive skill ids, built from a server response, a
 * binary save record or remote values. Save and Load share one layout: a type byte, a level byte
 * and an attribute count byte, then a byte id and a 16-bit value per attribute, then a count byte
 * and 16-bit skill ids. The id is passed in on load rather than stored. The display name is
 * recomputed whenever the type or level changes, while description strings stay cached until
 * RefreshAttributeDes runs. TakeOn builds a SkillGroup from the attributes and active passive
 * skills and attaches it to a PlayerSkill; TakeOff detaches it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class SwVoidSavedata
{
    private string                      name;
	private int                         id;
	private ESwVoidType                 mType;
	private byte                        mLevel;
	private string[]                    AttributeDes;
	private string[]                    AttributeNextDes;
	private SkillGroup                  mSkillGroup;
	
	private List<SwVoidAttribute>       attributes = new List<SwVoidAttribute>();
	/// <summary>
	/// Two slots by default; the response constructor, Load and SetPassiveSkill replace the array,
	/// while InitFromRemote fills the existing one in place.
	/// </summary>
	private short[]                     passiveSkillIds = new short[2];
	
	public SwVoidSavedata()
	{		
        id = 0;
	}
	
	public SwVoidSavedata(SwVoidResponseData swVoidResponseData)
	{
		mType = (ESwVoidType)swVoidResponseData.type;
		mLevel = swVoidResponseData.level;
		// Keeps a reference to the response's array, not a copy.
		passiveSkillIds = swVoidResponseData.skillIdArray;
        id = swVoidResponseData.id;
		foreach (SwVoidAttribute attribute in swVoidResponseData.attributeArray)
		{
			attributes.Add(attribute);
		}
		CalculateInfoFromTypeAndLevel();
	}
	
	public void Save(BinaryWriter bw)
	{
		bw.Write((byte)mType);
		bw.Write(mLevel);
		// Counts are written as single bytes, so this layout holds at most 255 attributes or skill
		// ids.
		bw.Write((byte)attributes.Count);
		for (int i=0; i<attributes.Count; ++i)
		{
			bw.Write((byte)attributes[i].id);
			bw.Write((short)attributes[i].value);
		}
		bw.Write((byte)passiveSkillIds.Length);
		for (int i=0; i<passiveSkillIds.Length; ++i)
		{
			bw.Write(passiveSkillIds[i]);
		}				
	}
	
	public void Load(BinaryReader br,int id)
	{
        this.id = id;
		mType = (ESwVoidType)br.ReadByte();
		mLevel = br.ReadByte();				
		byte attributeCount = br.ReadByte();
		attributes = new List<SwVoidAttribute>();
		for (int i=0; i<attributeCount; ++i)
		{
			// Arguments are evaluated left to right, so the byte id is read before the 16-bit
			// value, matching the write order.
			SwVoidAttribute attribute = new SwVoidAttribute(br.ReadByte(),br.ReadInt16());
			attributes.Add(attribute);
		}
		byte passiveSkillCount = br.ReadByte();
		passiveSkillIds = new short[passiveSkillCount];
		for (int i=0; i<passiveSkillCount; ++i)
		{
			passiveSkillIds[i] = br.ReadInt16();
		}		
		CalculateInfoFromTypeAndLevel();
	}
	
	public string GetName()
    {
        // A cached name is returned; a null one, as after the empty constructor, is computed here.
        if(name!=null) return name;
		name = SwVoidDataManager.GetFinalNameFromIndex(mType,mLevel);
        return name;
	}
	
	public bool isMaxLevel()
	{
		// Level 6 is the top level, and at this level RefreshAttributeDes leaves the next-level
		// descriptions untouched.
		if(mLevel == 6) return true;
		return false;
	}
	
	private void CalculateInfoFromTypeAndLevel()
	{
		name = SwVoidDataManager.GetFinalNameFromIndex(mType,mLevel);		
	}
	
	public int GetId()
	{
		return id;
	}
	
	public ESwVoidType GetType()
	{
		return mType;
	}
	
	public byte GetTypeInByte()
	{
		return (byte)mType;
	}
	
	public byte GetLevel()
	{
		return mLevel;
	}
	
	public void LevelUp()
	{
		// The description arrays are not rebuilt here; call RefreshAttributeDes to get text for
		// the new level.
		++mLevel;
		CalculateInfoFromTypeAndLevel();
	}
	
	public void SetAttribute(byte id,short value)
	{
		SwVoidAttribute attribute = new SwVoidAttribute(id,value);
		attributes.Add(attribute);
	}
	
	public void SetAttribute(int index,byte id,short value)
	{
		if(index >= 0 && index < attributes.Count)
		{
			SwVoidAttribute originalAttribute = attributes[index];
			originalAttribute.id = id;
			originalAttribute.value = value;
		}
		else
		{
			Debug.Log("there is no such attribute");
		}
	}
	
	public void ChangeAttributeValue(int index,short value)
	{
		SwVoidAttribute attribute = attributes[index];
		attribute.value = value;
	}
	
	public byte GetAttributeId(int index)
	{
		// An index past the end yields id 0 instead of throwing; GetAttributeValue returns 0 the
		// same way, which lets RefreshAttributeDes always build two entries.
		if(attributes.Count <= index)
		{
			return 0;
		}
		return attributes[index].id;
	}
	
	public string GetAttributeName(int index)
	{
		return SwVoidDataManager.GetAttributeNameFromId(GetAttributeId(index));
	}
	
	public short GetAttributeValue(int index)
	{
		if(attributes.Count <= index)
		{
			return 0;
		}
		return attributes[index].value;
	}
	
	public List<SwVoidAttribute> GetAttributes()
	{
		return attributes;
	}
	
	public void SetPassiveSkill(short[] passiveSkills)
	{
		passiveSkillIds = passiveSkills;
	}
	
	public short[] GetPassiveSkillIds()
	{
		return passiveSkillIds;
	}
	
	public short GetPassiveSkillId(int index)
	{
		return passiveSkillIds[index];
	}
	
	public bool isPassiveSkillActive(int index)
	{
		// Slot n, counting from 0, is shown from level 2n+1 and active from level 2n+2: slot 0
		// shows at 1 and works at 2, and slot 1 shows at 3 and works at 4.
		return mLevel >= 2*(index+1);
	}
	
	public bool isPassiveSkillShow(int index)
	{
		return mLevel >= 2*(index+1)-1;
	}
	
	public string GetAttributeDescription(int index)
	{
		// Built once when first asked for and reused afterwards, even if the level changes.
		if(AttributeDes == null)
			RefreshAttributeDes();
		
		return AttributeDes[index];
	}
		
	public string GetAttributeNextDescription(int index)
	{
		if(AttributeNextDes == null)
			RefreshAttributeDes();
		return AttributeNextDes[index];
	}
	
	public void RefreshAttributeDes()
	{
		if(AttributeDes==null)
			AttributeDes = new string[2];
		if(AttributeNextDes==null)
			AttributeNextDes = new string[2];
		
		// Always two entries: an attribute with name N and value 15 gives "N + 15 %".
		for(int i=0;i<2;i++)
		{
			string aDes = string.Empty;
			aDes = GetAttributeName(i);
			aDes += " + ";
			aDes += GetAttributeValue(i);
			aDes += " %";		
			AttributeDes[i] = aDes;
		
			if(!isMaxLevel())
				AttributeNextDes[i] = SwVoidDataManager.GetDescriptionOfAttribueUpgrade(GetAttributeId(i),(byte)(mLevel+1));
		}
	}
	
	public void Resolve()
	{
		UserState state = GameApp.GetInstance().GetUserState();
		// Gives back half of each level's material cost, rounded down by the shift, for every
		// level up to the current one: a cost of 5 returns 2, and a cost of 1 returns nothing and
		// is skipped.
		for(byte i = 1;i <= mLevel;i++)
		{
			short[] needMaterialIds = SwVoidDataManager.GetMaterialNeedId((byte)mType,i);
			short[] needMaterialNums = SwVoidDataManager.GetMaterialNeedNum((byte)mType,i);
			for(int ii = 0;ii < needMaterialIds.Length;ii++)
			{
				short returnMaterialNum = needMaterialNums[ii];
				returnMaterialNum = (short)(returnMaterialNum >> 1);
				if(returnMaterialNum>0)
				{
					short materialid = needMaterialIds[ii];
					SwVoidDataManager.AddMaterial(materialid,returnMaterialNum);
				}
			}
			// i is a byte, so after 255 the increment would wrap to 0 and the loop would never
			// end; the break stops it after level 255.
			if(i == byte.MaxValue) break;
		}
	}

	public void InitFromRemote (byte type, byte level, List<SwVoidAttribute> attributeList, short[] passiveSkillid)
	{
		mType = (ESwVoidType)type;
		mLevel = level;
		attributes = attributeList;

		// Loops over the stored array's length, not the incoming one: with two slots and one
		// incoming id, the second slot becomes 0, and extra incoming ids are dropped.
		for (int i = 0; i < passiveSkillIds.Length; ++i)
		{	
			if (i < passiveSkillid.Length)
				passiveSkillIds [i] = passiveSkillid [i];
			else
				passiveSkillIds [i] = 0;
		}

		CalculateInfoFromTypeAndLevel ();
	}

	public  List<Skill> GetInitSkill()
	{
		List<Skill>		initSkill = new List<Skill>();
		foreach (SwVoidAttribute attribute in attributes)
		{
			Skill skillElement = new Skill();
			skillElement.skillType = SwVoidDataManager.GetSkillTypeFromAttributeId((byte)attribute.id);
			skillElement.data = attribute.value;
			initSkill.Add(skillElement);
		}
		return initSkill;
	}

	public void InitSkillGroup()
	{
		mSkillGroup = new SkillGroup ();
		mSkillGroup.source = "SwVoid " + mType.ToString ();

		foreach (SwVoidAttribute attribute in attributes)
		{
			mSkillGroup.AddStaticSkill (SwVoidDataManager.GetSkillTypeFromAttributeId((byte)attribute.id), attribute.value);
		}
		// Every attribute joins the group, but only passive skills that are active at the current
		// level do.
		if (isPassiveSkillActive (0))
			mSkillGroup.InitSkillInfo (SwVoidDataManager.GetPassiveSkillIdInfoId (passiveSkillIds [0]));
		if (isPassiveSkillActive (1))
			mSkillGroup.InitSkillInfo (SwVoidDataManager.GetPassiveSkillIdInfoId (passiveSkillIds [1]));
	}

	public void TakeOn(PlayerSkill playerSkill)
	{
		if (playerSkill == null)
		{
			Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
		}
		// The group is built on the first TakeOn and reused by later calls.
		if (mSkillGroup == null)
			InitSkillGroup ();
		mSkillGroup.InitToPlayerSkill (playerSkill);
	}

	public  void TakeOff ()
	{
		// Only a group already built by TakeOn or InitSkillGroup can be removed; otherwise the id
		// is logged.
		if (mSkillGroup != null)
			mSkillGroup.UninitFromPlayerSkill ();
		else
			Debug.Log ("skillGroup is NULL : " + id);
	}

	public void SetId(int id)
	{
		this.id = id;
	}

	public bool IsHighLevel()
	{
		return mLevel >= SwVoidParameter.HIGH_LEVEL;
	}
}
