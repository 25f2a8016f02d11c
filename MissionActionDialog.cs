/*
 * Pushes a localized story dialog, named by the id in column 1, to the fight dialog manager when
 * the action starts.
 */
using UnityEngine;
public class MissionActionDialog : MissionAction
{
    public MissionActionDialog()
    {
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for (int row = 0; row < dataTable.Count; ++row)
        {
            int id = dataTable.GetInt(row, 0);
            if (id == ID)
            {
                mLocId = dataTable.GetString(row, 1);
                break;
            }
        }
    }

    public override void StartAction()
    {
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		UserState state = GameApp.GetInstance().GetUserState();
		bool isFirstComplete = world.GetFirstComplete();
		bool skip = state.GetSkipDialog();

		// Skipping applies only while the world reports no first completion; once it does, the
		// dialog shows regardless of the skip setting.
		if (!isFirstComplete && skip)
		{
			return;
		}

		// Dialogs show only on normal difficulty and in single-player mode.
		if (state.GetSelectedDifficultMode() == EDifficultMode.NORMAL)
		{
			if (GameApp.GetInstance().GetGameMode().IsSingle())
			{
				UserStateUI.GetInstance().FightDialogManager.PushMissionDialog(mLocId);
			}
		}
    }

    private string mLocId;

}
