/// <summary>
/// Writes the achievement state into a binary record and reads it back. Each array is stored as a
/// one-byte count followed by its elements. The counters come first, then the three flag arrays,
/// then the two per-stage kill arrays. On load every stored element is read, but only those that
/// fit the current array are kept, so a record may hold more or fewer entries than the arrays do
/// now. Example: 35 stored counters into 33 slots reads all 35 and drops the last two, which keeps
/// the buffer lined up for the next array.
/// </summary>
public class AchievementRec100 : IRecordPart
{
	private AchievementState mState;

	public AchievementRec100(AchievementState state)
	{
		mState = state;
	}

	public void SaveData(BytesBuffer bb)
	{
		// Counts are written as a single byte, so each array's count is stored as 0..255; counters
		// are written as four-byte ints.
		bb.AddByte((byte)mState.mCounters.Length);
		foreach (int counter in mState.mCounters)
		{
			bb.AddInt(counter);
		}
		// This write order must match the read order in LoadData exactly.
		SaveBools(bb, mState.mCompleted);
		SaveBools(bb, mState.mWeaponUsed);
		SaveBools(bb, mState.mWeaponWinWith);
		SaveInts(bb, mState.mInfiniteKills);
		SaveInts(bb, mState.mHeroInfiniteKills);
	}

	public void LoadData(BytesBuffer bb)
	{
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int counter = bb.ReadInt();
			if (i < mState.mCounters.Length)
			{
				mState.mCounters[i] = counter;
			}
		}
		LoadBools(bb, mState.mCompleted);
		LoadBools(bb, mState.mWeaponUsed);
		LoadBools(bb, mState.mWeaponWinWith);
		LoadInts(bb, mState.mInfiniteKills);
		LoadInts(bb, mState.mHeroInfiniteKills);
	}

	private static void SaveBools(BytesBuffer bb, bool[] values)
	{
		bb.AddByte((byte)values.Length);
		foreach (bool value in values)
		{
			bb.AddBool(value);
		}
	}

	private static void LoadBools(BytesBuffer bb, bool[] values)
	{
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			bool value = bb.ReadBool();
			if (i < values.Length)
			{
				values[i] = value;
			}
		}
	}

	private static void SaveInts(BytesBuffer bb, int[] values)
	{
		bb.AddByte((byte)values.Length);
		foreach (int value in values)
		{
			bb.AddInt(value);
		}
	}

	private static void LoadInts(BytesBuffer bb, int[] values)
	{
		int count = bb.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int value = bb.ReadInt();
			if (i < values.Length)
			{
				values[i] = value;
			}
		}
	}
}
