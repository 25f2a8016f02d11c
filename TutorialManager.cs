/*
 * Lazily created singleton that decides whether a tutorial trigger may run, builds its steps from
 * the tutorial data table and maps triggers to watched flags in the user state. Trigger must
 * precede the tutorial UI's Start, which reads GetToDoList; instantiating the prefab runs its
 * Awake at once, so SetType reaches it on the next line.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager{
    private static TutorialManager mInstance;
	private List<TutorialData> mToDoList = new List<TutorialData>();

    public static TutorialManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new TutorialManager();
        }
        return mInstance;
    }
    public void Init()
    {
        // Marks these four watched so they stay hidden unless their flags are cleared, as
        // TutorialScript's SetDepedency does.
        SetTutorialWatched(TutorialTriggerType.FIRST_BOSS, true);
        SetTutorialWatched(TutorialTriggerType.REGISTER_TUTORIAL, true);
        SetTutorialWatched(TutorialTriggerType.VOID_TUTORIAL, true);
        SetTutorialWatched(TutorialTriggerType.VOID_COMPOSE, true);
    }
	public bool Trigger( string type ) 
    {
		if(type != TutorialTriggerType.FREE_WATCH)
		{
			if (GetTutorialWatched(type) || GameApp.GetInstance().GetUserState().GetSkipTutorial())
			{
				return false;
			}
		}
		// A new list, not a cleared one, so a tutorial screen holding the old reference must fetch
		// it again, as Fresh does.
		mToDoList = new List<TutorialData>();
		if (TutorialScript.GetInstance() == null)
		{
			GameObject tex1 = Resources.Load("Tutorial/TutorialUI") as GameObject;
			GameObject tutorialTex = Object.Instantiate(tex1) as GameObject;
		}
		TutorialScript.GetInstance().SetType(type);

		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TUTORIAL, DataSheetName.TUTORIAL_ALL);
		for (int i = 0; i < table.Count; i++)
		{
			// Columns: 0 trigger type, 1 TutorialType name, 2 step ID, 3 texture path, 4 progress
			// bar slot.
			if (table.GetString(i, 0) == type)
			{
				TutorialData todo = new TutorialData();
				todo.type = (TutorialType)System.Enum.Parse(typeof(TutorialType), table.GetString(i,1));
				todo.ID = table.GetString(i, 2);
                if (todo.type == TutorialType.TEXTURE)
                {
                    todo.texturePath = table.GetString(i, 3);
                }
				todo.index = table.GetInt(i, 4);

				mToDoList.Add(todo);
			}
		}
		return true;
	}

	public List<TutorialData> GetToDoList()
	{
		return mToDoList;
	}
	public bool GetTutorialWatched( string type )
	{
        // "07" becomes index 6; "15" (free watch) gives 14, which always reads as unwatched.
        int typeindex = int.Parse(type) - 1;
        if (typeindex == 14)
        {
            return false;
        }
        return GameApp.GetInstance().GetUserState().GetTutorialWatched(typeindex);
    }
    public void SetTutorialWatched(string type, bool watched)
    {
        int typeindex = int.Parse(type) - 1;
        GameApp.GetInstance().GetUserState().SetTutorialWatched(watched, typeindex);
    }
}
