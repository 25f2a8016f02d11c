/*
 * Turns a UserState into a versioned byte record and back, and is the first link of a chain of
 * subclasses that each add their own fields. Save and Load handle the same fields in the same
 * order: global settings, both mission states, equipment, an achievement record, then analysis
 * data. Subclasses call the base first and then add their own fields, so every field a subclass
 * writes sits after all of its base's fields. Loading fills a separate mLoaded state, which is
 * copied into the live state only while that state is not yet initialised, or when ResetUserState
 * is called.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Record100 : IRecordset
{
	/// <summary>
	/// Static fields bind at compile time, so Save below always writes "100" ahead of the
	/// achievement record, even when a subclass that hides this field runs it.
	/// </summary>
	public static string mVersion = "100";

	/// <summary>
	/// The live state; SaveBytesBuffer and the Save*Buffer methods read from it.
	/// </summary>
	protected UserState mUserState;
	/// <summary>
	/// The state most recently parsed by LoadBytesBuffer; it is null until then, and GetRecordData
	/// prefers it over the live state.
	/// </summary>
	protected UserState mLoaded;

	public Record100(UserState userState)
	{
		mUserState = userState;
	}

	public BytesBuffer SaveBytesBuffer()
	{
		// Raises the save number before writing, so each record carries a count one above the
		// previous one: a stored 7 becomes 8, and 8 is written.
		mUserState.SetSaveNum(mUserState.GetSaveNum() + 1);
		BytesBuffer bb = new BytesBuffer(2048);
		Save(bb, mUserState);
		return bb;
	}

	public void LoadBytesBuffer(BytesBuffer bb)
	{
		// A fresh UserState receives the data, so a read that throws part way never reaches the
		// live state.
		mLoaded = new UserState();
		Load(bb, mLoaded);
		// Once the live state is initialised, loaded data stays aside in mLoaded until
		// ResetUserState copies it over.
		if (!mUserState.bInit)
		{
			ResetUserState();
		}
	}

	public void ResetUserState()
	{
		if (mLoaded != null)
		{
			// Copies mLoaded into the live state by writing it out and reading the bytes back,
			// rather than by assigning mLoaded's objects to the live state.
			BytesBuffer bb = new BytesBuffer(2048);
			Save(bb, mLoaded);
			Load(new BytesBuffer(bb.GetBytes()), mUserState);
		}
	}

	public void SaveData(BinaryWriter bw)
	{
		// Calling this also raises the save number, through SaveBytesBuffer.
		byte[] bytes = SaveBytesBuffer().GetBytes();
		// The 32-bit length prefix lets LoadData read back exactly this many bytes from a stream
		// that may hold more data after it.
		bw.Write(bytes.Length);
		bw.Write(bytes);
	}

	public void LoadData(BinaryReader br)
	{
		// Reads the length first and then that many bytes, mirroring SaveData.
		LoadBytesBuffer(new BytesBuffer(br.ReadBytes(br.ReadInt32())));
	}

	public RecordData GetRecordData()
	{
		UserState us = mLoaded != null ? mLoaded : mUserState;
		RecordData data = new RecordData();
		data.mSaveIdentity = us.GetSaveIdentity();
		data.mSaveNum = us.GetSaveNum();
		data.mCash = us.GetCash();
		data.mMithril = us.GetMithril();
		data.mSyncRecordTime = us.GetSyncRecordTime();
		data.mTotalPlayTime = (int)us.GetTotalPlayTime();
		data.mCustomizeData = us.GetSingleCustomize();
		data.mNormalMissionState = us.GetNormalMissionState();
		data.mHeroicMissionState = us.GetHeroicMissionState();
		data.mAchievement = us.Achievement;
		data.mAnalysis = us.AnalysisManager;
		return data;
	}

	/// <summary>
	/// Each Save*Buffer method writes one section of the live state, in the same layout it has
	/// inside a full record.
	/// </summary>
	public void SaveGlobalBuffer(BytesBuffer bb)
	{
		SaveGlobal(bb, mUserState);
	}

	public void SaveMissionBuffer(BytesBuffer bb)
	{
		SaveMission(bb, mUserState);
	}

	public void SaveEquipBuffer(BytesBuffer bb)
	{
		SaveEquip(bb, mUserState);
	}

	protected virtual void Save(BytesBuffer bb, UserState us)
	{
		SaveGlobal(bb, us);
		SaveMission(bb, us);
		SaveEquip(bb, us);
		// This marker is read back by Load and handed to RecordFactory, which uses it to choose
		// the achievement reader.
		bb.AddString(mVersion);
		new AchievementRec100(us.Achievement).SaveData(bb);
		SaveAnalysis(bb, us);
	}

	protected virtual void Load(BytesBuffer bb, UserState us)
	{
		LoadGlobal(bb, us);
		LoadMission(bb, us);
		LoadEquip(bb, us);
		// The string read here is the marker written before the achievement record; it must be
		// consumed before LoadData runs, or every later field would be read shifted.
		RecordFactory.CreateAchievementRecord(bb.ReadString(), us.Achievement).LoadData(bb);
		LoadAnalysis(bb, us);
	}

	protected virtual void SaveAnalysis(BytesBuffer bb, UserState us)
	{
		new GameAnalysisRec100(us.AnalysisManager).SaveData(bb);
	}

	protected virtual void LoadAnalysis(BytesBuffer bb, UserState us)
	{
		// Skips one string that sits ahead of the analysis data in the stream.
		bb.ReadString();
		// The analysis data is read into a new manager, which then replaces the state's own
		// manager.
		GameAnalysisManager analysis = new GameAnalysisManager();
		new GameAnalysisRec100(analysis).LoadData(bb);
		us.AnalysisManager = analysis;
	}

	protected void SaveGlobal(BytesBuffer bb, UserState us)
	{
		bb.AddString(us.GetSaveIdentity());
		bb.AddInt(us.GetSaveNum());
		bb.AddInt(us.GetCash());
		bb.AddInt(us.GetMithril());
		bb.AddBool(us.GetMultiColorUnlocked());
		bb.AddBool(us.GetRookiePackBought());
		bb.AddBool(us.GetExpertPackBought());
		bb.AddByte(us.GetSelectedStageIndex());
		bb.AddByte(us.GetSelectedSubStageIndex());
		bb.AddByte((byte)us.GetSelectedDifficultMode());
		bb.AddByte((byte)us.GetUnlockedDifficultMode());
		bb.AddByte(us.TouchInputSensitivity);
		bb.AddByte((byte)us.GetUserLanguage());
		bb.AddBool(us.GetPlaySound());
		bb.AddBool(us.GetPlayMusic());
		bb.AddFloat(us.GetSoundVolume());
		bb.AddFloat(us.GetMusicVolume());
		bb.AddBool(us.GetGravity());
		bb.AddBool(us.GetItemHide());
		bb.AddBool(us.GetSkipDialog());
		bb.AddBool(us.GetAutoHide());
		bb.AddBool(us.GetChangeSide());
		bb.AddBool(us.GetSkipTutorial());
		// The tutorial flags follow a one-byte count, so at most 255 fit; the byte cast would wrap
		// a longer count, for example 256 becomes 0.
		bool[] tutorials = us.GetTutorials();
		bb.AddByte((byte)tutorials.Length);
		foreach (bool watched in tutorials)
		{
			bb.AddBool(watched);
		}
	}

	protected void LoadGlobal(BytesBuffer bb, UserState us)
	{
		us.SetSaveIdentity(bb.ReadString());
		us.SetSaveNum(bb.ReadInt());
		us.SetCash(bb.ReadInt());
		us.SetMithril(bb.ReadInt());
		us.SetMultiColorUnlocked(bb.ReadBool());
		us.SetRookiePackBought(bb.ReadBool());
		us.SetExpertPackBought(bb.ReadBool());
		us.SetSelectedStageIndex(bb.ReadByte());
		us.SetSelectedSubStageIndex(bb.ReadByte());
		us.SetSelectedDifficultMode((EDifficultMode)bb.ReadByte());
		us.SetUnlockedDifficultMode((EDifficultMode)bb.ReadByte());
		us.TouchInputSensitivity = bb.ReadByte();
		us.SetUserLanguage((EUserLanguage)bb.ReadByte());
		us.SetPlaySound(bb.ReadBool());
		us.SetPlayMusic(bb.ReadBool());
		us.SetSoundVolume(bb.ReadFloat());
		us.SetMusicVolume(bb.ReadFloat());
		us.SetGravity(bb.ReadBool());
		us.SetItemHide(bb.ReadBool());
		us.SetSkipDialog(bb.ReadBool());
		us.SetAutoHide(bb.ReadBool());
		us.SetChangeSide(bb.ReadBool());
		us.SetSkipTutorial(bb.ReadBool());
		// The count comes from the stream, so the loop touches only as many tutorial flags as the
		// record holds.
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			us.SetTutorialWatched(bb.ReadBool(), i);
		}
	}

	protected void SaveMission(BytesBuffer bb, UserState us)
	{
		// The normal mission state comes first and the heroic one second; LoadMission reads them
		// in the same order into the state's existing objects.
		new MissionStateRec100(us.GetNormalMissionState()).SaveData(bb);
		new MissionStateRec100(us.GetHeroicMissionState()).SaveData(bb);
	}

	protected void LoadMission(BytesBuffer bb, UserState us)
	{
		new MissionStateRec100(us.GetNormalMissionState()).LoadData(bb);
		new MissionStateRec100(us.GetHeroicMissionState()).LoadData(bb);
	}

	protected void SaveEquip(BytesBuffer bb, UserState us)
	{
		Dictionary<int, Weapon> weapons = us.GetWeapons();
		// Each list is prefixed by a one-byte count, and gun ids, levels and item counts are
		// stored as single bytes, so values above 255 wrap.
		bb.AddByte((byte)weapons.Count);
		foreach (Weapon weapon in weapons.Values)
		{
			bb.AddByte((byte)weapon.GunID);
			bb.AddByte((byte)weapon.Level);
		}
		List<List<Armor>> armors = us.GetArmor();
		bb.AddByte((byte)armors.Count);
		foreach (List<Armor> part in armors)
		{
			bb.AddByte((byte)part.Count);
			foreach (Armor armor in part)
			{
				bb.AddShort(armor.GetArmorID());
				bb.AddByte((byte)armor.Level);
			}
		}
		Dictionary<int, Item> items = us.GetItems();
		bb.AddByte((byte)items.Count);
		foreach (Item item in items.Values)
		{
			bb.AddShort(item.GetItemID());
			bb.AddByte((byte)item.GetCount());
		}
		new OnlineCustomizeRec100(us.GetSingleCustomize()).WriteData(bb);
	}

	protected void LoadEquip(BytesBuffer bb, UserState us)
	{
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			Weapon weapon;
			int gunID = bb.ReadByte();
			int level = bb.ReadByte();
			// An unknown gun id is skipped, but its two bytes have already been read, so the
			// stream stays aligned.
			if (us.GetWeapons().TryGetValue(gunID, out weapon))
			{
				// The level also indexes the weapon's own buy-version array, so it must be a valid
				// index into that array.
				weapon.IrregularSetLevel(level, weapon.GetBuyVersion()[level]);
			}
		}
		// The number of armor parts comes from the record, and part i of the record is looked up
		// as part i of the state.
		int parts = bb.ReadByte();
		for (int part = 0; part < parts; part++)
		{
			count = bb.ReadByte();
			for (int i = 0; i < count; i++)
			{
				Armor armor = us.GetArmor(part, bb.ReadShort());
				int level = bb.ReadByte();
				if (armor != null)
				{
					armor.IrregularSetLevel(level, armor.GetBuyVersion());
				}
			}
		}
		count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			// As with weapons and armor, an unknown item id is skipped after its bytes have been
			// read.
			Item item = us.GetItemById(bb.ReadShort());
			int itemCount = bb.ReadByte();
			if (item != null)
			{
				item.SetCount(itemCount);
			}
		}
		// Customization is read into a new object, which replaces the state's own.
		OnlineCustomizeData customize = new OnlineCustomizeData();
		new OnlineCustomizeRec100(customize).ReadData(bb);
		us.SetSingleCustomize(customize);
	}
}
