/*
 * Holds two dialog helpers behind one lazily created shared instance. FightDialogs queues
 * localized one-line mission dialogs and shows one at once if its bubble is attached and hidden;
 * the rest wait for later PopMissionDialog calls. StoryDialogs reads the mission dialogue table
 * and builds one dialog for each row whose first cell equals the key.
 */
using System.Collections.Generic;

public class UserStateUI
{
	public class FightDialogs
	{
		public UIDialogBubble DialogBubble;

		private Queue<UIDialogData> mDialogQueue = new Queue<UIDialogData>();

		public void PushMissionDialog(string locId)
		{
			UIDialogData data = new UIDialogData();
			data.DialogTextList.Add(LocalizationManager.GetInstance().GetString(locId));
			mDialogQueue.Enqueue(data);
			// Only an attached and inactive bubble is fed here. The pop returns the oldest waiting
			// entry, which is this new one only when the queue was empty before.
			if (DialogBubble != null && !DialogBubble.gameObject.activeSelf)
			{
				DialogBubble.ShowDialog(PopMissionDialog());
			}
		}

		public UIDialogData PopMissionDialog()
		{
			if (mDialogQueue.Count == 0)
			{
				return null;
			}
			return mDialogQueue.Dequeue();
		}
	}

	public class StoryDialogs
	{
		public List<UIDialogData> LoadDialog(string key)
		{
			List<UIDialogData> list = new List<UIDialogData>();
			GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.DIALOGUE_LIST, DataSheetName.MISSION_DIALOGUE);
			if (table == null)
			{
				// A missing table gives an empty list rather than null.
				return list;
			}
			for (int i = 0; i < table.Count; i++)
			{
				// Columns are key, avatar name, avatar position, speaker string ID, then text IDs
				// from column 4 on. A row of 7 cells therefore yields three text lines, and
				// shorter rows than 5 are skipped.
				if (table[i].Count < 5 || table.GetString(i, 0) != key)
				{
					continue;
				}
				UIDialogData data = new UIDialogData();
				data.AvatarName = table.GetString(i, 1);
				data.AvatarPos = table.GetString(i, 2);
				data.SpeakerName = LocalizationManager.GetInstance().GetString(table.GetString(i, 3));
				for (int j = 4; j < table[i].Count; j++)
				{
					data.DialogTextList.Add(LocalizationManager.GetInstance().GetString(table.GetString(i, j)));
				}
				list.Add(data);
			}
			return list;
		}
	}

	private static UserStateUI mInstance;

	public FightDialogs FightDialogManager = new FightDialogs();
	public StoryDialogs StoryDialogManager = new StoryDialogs();

	public static UserStateUI GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new UserStateUI();
		}
		return mInstance;
	}
}
