/*
 * Keeps one shared queue of messages for the HUD info box, created on first access. Each Set
 * method wraps a string in an InfoHUD tagged with its kind and enqueues it. Achievement messages
 * also carry a number. A reader drains the queue one message per PopInfo call in arrival order.
 */
using System.Collections.Generic;

public class UserStateHUD
{
	public class InfoBoxHUD
	{
		public class InfoHUD
		{
			public enum InfoType
			{
				KillSomebody,
				PrivateAchieve,
				PrivateAchieveWithoutNum,
				Broadcasting,
				Warning,
				ChangeTeam,
				Mutant
			}

			private InfoType mType;
			public string StrInfo1 = string.Empty;
			public string StrInfo2 = string.Empty;
			public string IconString = string.Empty;
			public int NumberInfo;

			public InfoHUD(InfoType type, string strInfo1)
			{
				mType = type;
				StrInfo1 = strInfo1;
			}

			/// <summary>
			/// The new keyword makes this property hide object.GetType() on InfoHUD, so callers get
			/// the message kind, not the runtime type.
			/// </summary>
			public new InfoType GetType
			{
				get { return mType; }
			}
		}

		private Queue<InfoHUD> mInfoQueue = new Queue<InfoHUD>();

		public InfoHUD PopInfo()
		{
			// Returns null on an empty queue, where Dequeue would throw, so callers can poll until
			// null.
			if (mInfoQueue.Count == 0)
			{
				return null;
			}
			return mInfoQueue.Dequeue();
		}

		public void SetPrivateAchieve(string info, int number)
		{
			InfoHUD infoHUD = new InfoHUD(InfoHUD.InfoType.PrivateAchieve, info);
			infoHUD.NumberInfo = number;
			mInfoQueue.Enqueue(infoHUD);
		}

		public void SetPrivateAchieveWithoutNum(string info)
		{
			mInfoQueue.Enqueue(new InfoHUD(InfoHUD.InfoType.PrivateAchieveWithoutNum, info));
		}

		public void SetBroadcasting(string info)
		{
			mInfoQueue.Enqueue(new InfoHUD(InfoHUD.InfoType.Broadcasting, info));
		}

		public void SetMutantInfo(string info)
		{
			mInfoQueue.Enqueue(new InfoHUD(InfoHUD.InfoType.Mutant, info));
		}
	}

	private static UserStateHUD mInstance;

	public InfoBoxHUD InfoBox = new InfoBoxHUD();

	public static UserStateHUD GetInstance()
	{
		// Created on the first call, and every later call returns the same object, so all callers
		// share one InfoBox queue.
		if (mInstance == null)
		{
			mInstance = new UserStateHUD();
		}
		return mInstance;
	}
}
