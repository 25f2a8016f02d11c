/*
 * Tutorial screen created by TutorialManager.Trigger: it walks the manager's step list, showing
 * each step as a story dialog or as a texture with positioned, localized labels, and lights one
 * slot of a 26-slot bar. Outside free-watch mode Back and Exit are hidden and Next appears only
 * after 3 real seconds with no dialog open. SetType must precede Start. Leaving the list at either
 * end, or Exit, runs OnTutorialFinish, which chains another tutorial in place or destroys the
 * screen and moves on.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour {

	public GameObject RightButton;
	public GameObject LeftButton;
	public GameObject ExitButton;
	public GameObject FullScreenButton;
	public GameObject Panel;
	public GameObject barTemplate;
	public UITexture TextureObject;
	public GameObject Grid;
    public GameObject ProgressBar;
    public UIAnchor TextAnchor;
    public GameObject TextTemplate;


    /// <summary>
    /// Shares the manager's list object; re-fetched in Start and Fresh.
    /// </summary>
    private List<TutorialData> mToDoList = new List<TutorialData>();
	/// <summary>
	/// Step position; reaches -1 or Count just before the tutorial finishes.
	/// </summary>
	private int currentIndex = 0;
	private GameObject currentTex = null;
	private static TutorialScript mInstance = null;
    private string mTutorialType = string.Empty;
    /// <summary>
    /// Number of bar slots; each step's index must lie from 0 to 25.
    /// </summary>
    private const int TutorialTexNum = 26;
    private GameObject[] barList = new GameObject[TutorialTexNum];
    private string currentTexturePath = string.Empty;
    private Texture2D currentTexture = null;
    /// <summary>
    /// Real seconds spent on the current step, reset by GetData outside free watch.
    /// </summary>
    private float realDeltaTime = 0.0f;
    private float skipTime = 3.0f;
    private List<GameObject> textList = new List<GameObject>();

    void Awake()
    {
        // Set in Awake because Awake runs inside Instantiate, letting Trigger call SetType
        // straight away.
        mInstance = this;
        // Scale follows screen width over 1136: a 2272-pixel-wide screen gives ratio 2.
        float ratio = (float)Screen.width / 1136.0f;
        TextureObject.transform.localScale = new Vector3(ratio, ratio, 1);
    }
    void OnDestroy()
    {
        mInstance = null;
    }
    public static TutorialScript GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
        currentIndex = 0;
		mToDoList = TutorialManager.GetInstance().GetToDoList();

		UIEventListener.Get(RightButton).onClick += OnClick;
		UIEventListener.Get(LeftButton).onClick += OnClick;
		UIEventListener.Get(ExitButton).onClick += OnClick;

        // Dialog steps call GameUIManager.LoadStoryDialog, so one is added here if none exists.
        if (GameUIManager.GetInstance() == null)
        {
            gameObject.AddComponent<GameUIManager>();
        }
       
        for (int i = 0; i < TutorialTexNum; i++)
        {
            barList[i] = Object.Instantiate(barTemplate) as GameObject;
            barList[i].transform.parent = Grid.transform;
            barList[i].transform.localPosition = Vector3.zero;
            barList[i].transform.localScale = Vector3.one * 0.7f;
        }

        Grid.GetComponent<UIGrid>().Reposition();
        GetData(currentIndex);
        SetBar(true);
        // Guided mode allows only forward progress, by Next or by tapping the full-screen button.
        if (mTutorialType != TutorialTriggerType.FREE_WATCH)
        {
            Grid.SetActive(false);
            LeftButton.SetActive(false);
            ExitButton.SetActive(false);
            UIEventListener.Get(FullScreenButton).onClick += OnClick;
        }
        else
        {
            // Free watch shows Next at once, so the countdown bar is hidden.
            ProgressBar.SetActive(false);
        }
        gameObject.transform.localScale = Vector3.one;
        SetDepedency();
        // Marked watched and saved as soon as it opens, so leaving midway still counts it as seen.
        TutorialManager.GetInstance().SetTutorialWatched(mTutorialType, true);
        GameApp.GetInstance().Save();
	}
    /// <summary>
    /// Restarts from step 0 with the manager's current list, after Trigger replaced it with a
    /// chained tutorial.
    /// </summary>
    void Fresh()
    {
        currentIndex = 0;
        mToDoList = TutorialManager.GetInstance().GetToDoList();
        GetData(currentIndex);
    }

	void GetData( int index )
	{
		// With no steps it only logs; buttons and timer are left as they were.
		if (mToDoList.Count == 0)
		{
			Debug.LogError("Tutorial Data Cannot be read from xls.");
            return;
		}
        TutorialType type = mToDoList[index].type;
        string ID = mToDoList[index].ID;

        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TUTORIAL, DataSheetName.TUTORIAL_ALL);
        if (type == TutorialType.DIALOG)
        {
            List<UIDialogData> dialogDataList = UserStateUI.GetInstance().StoryDialogManager.LoadDialog(ID);
            GameUIManager.GetInstance().LoadStoryDialog(dialogDataList);
        }
        else if (type == TutorialType.TEXTURE)
        {
            // The previous step's texture is unloaded before the next is loaded.
            Resources.UnloadAsset(currentTexture);


            currentTexturePath = mToDoList[index].texturePath;
            currentTexture = Resources.Load(currentTexturePath) as Texture2D;
            if (currentTexture != null)
            {
                TextureObject.mainTexture = currentTexture;
            }
            else
            {
                Debug.LogError(currentTexturePath + " deosn't exist!");
            }
            foreach (GameObject item in textList)
            {

                Object.Destroy(item);
            }
            textList = new List<GameObject>();
            // Label rows: column 0 step ID, 1 text, 2 x, 3 y, 4 width.
            GameDataTable labelTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TUTORIAL, DataSheetName.TUTORIAL_TEXT);
            for (int i = 0; i < labelTable.Count; i++)
            {
                if (labelTable.GetString(i, 0) == ID)
                {
                    GameObject newText = Object.Instantiate(TextTemplate) as GameObject;

                    newText.GetComponent<UILabel>().text = labelTable.GetString(i, 1);
                    newText.GetComponent<UILocalizationX>().enabled = true;

                    float relateX = labelTable.GetFloat(i, 2);
                    float relateY = labelTable.GetFloat(i, 3);
                    int labelWidth = labelTable.GetInt(i, 4);

                    newText.transform.parent = TextAnchor.transform;
                    // Y is negated so the table's y values count downward from the anchor.
                    newText.transform.localPosition = new Vector3(relateX, -relateY, 0);
                    newText.GetComponent<UILabel>().width = labelWidth;
                    SetRelativePosition(newText.transform);
                    textList.Add(newText.gameObject);
                }
            }
        }
        // Guided mode hides Next, restarts the 3-second timer and empties the countdown bar on
        // every step.
        if (mTutorialType != TutorialTriggerType.FREE_WATCH)
        {
            RightButton.SetActive(false);
            realDeltaTime = 0.0f;
            ProgressBar.transform.localScale = new Vector3(0, 1, 1);
        }
        else
        {
            RightButton.SetActive(true);
        }
	}

    /// <summary>
    /// Lights the current step's slot and clears the one it came from: forward onto index 3 turns
    /// slot 3 on and slot 2 off; backward clears the next slot instead. Only that one neighbour is
    /// cleared.
    /// </summary>
    void SetBar(bool isForward)
    {
        if (isForward)
        {
            barList[mToDoList[currentIndex].index].transform.FindChild("OnBar").gameObject.SetActive(true);
            if (mToDoList[currentIndex].index > 0)
            {
                barList[mToDoList[currentIndex].index - 1].transform.FindChild("OnBar").gameObject.SetActive(false);
            }
        }
        else
        {
            barList[mToDoList[currentIndex].index].transform.FindChild("OnBar").gameObject.SetActive(true);
            if (mToDoList[currentIndex].index < TutorialTexNum - 1)
            {
                barList[mToDoList[currentIndex].index + 1].transform.FindChild("OnBar").gameObject.SetActive(false);
            }
        }
    }
    void Update()
    {
        // The timer stands still while the loading screen is up; RealTime counts real seconds
        // whatever Time.timeScale is.
        if (!LoadingUIScript.mInstance.gameObject.activeSelf)
        {
            realDeltaTime += RealTime.deltaTime;
        }
        if (realDeltaTime <= skipTime)
        {
            // Bar width is elapsed time over 3 seconds, e.g. 1.5 s gives 0.5; it stops updating
            // past 3.
            ProgressBar.transform.localScale = new Vector3(realDeltaTime / skipTime, 1, 1);
        }
        // Checked every frame, so Next stays hidden as long as the dialog object exists, while the
        // timer may run past 3.
        if (GameObject.Find("UIStoryDialog(Clone)") != null)
        {//如果有对话，就不显示按钮了
            GameObject.Find("UIStoryDialog(Clone)").transform.position = new Vector3(0, 0, -5);
            RightButton.SetActive(false);
        }
        else if (realDeltaTime >= skipTime && !RightButton.activeSelf)
        {//3秒以后才能出现下一个的按钮
            RightButton.SetActive(true);
        }

        // Reloads the last texture path whenever the texture slot is empty, e.g. after
        // OnTutorialFinish clears it on a screen that stays alive.
        if(TextureObject.mainTexture == null)
        {
           currentTexture = Resources.Load(currentTexturePath) as Texture2D;
            if (currentTexture != null)
            {
                TextureObject.mainTexture = currentTexture;
            }
            else
            {
                Debug.LogError(currentTexturePath + " deosn't exist!");
            }
        }
    }
	void GetNext()
	{
        currentIndex++;
		if (currentIndex < mToDoList.Count)
		{
            SetBar(true);
			GetData(currentIndex);
		}
		else
		{
            OnTutorialFinish();
		}
	}
	void GetLast()
	{
        // Stepping back before the first step finishes the tutorial just as Exit does.
        currentIndex--;
		if (currentIndex >= 0)
		{
            SetBar(false);
			GetData(currentIndex);
		}
		else
		{
            OnTutorialFinish();
		}
	}
	/// <summary>
	/// Called by Trigger right after instantiation, and again on this same screen when a tutorial
	/// is chained.
	/// </summary>
	public void SetType( string value )
	{
		mTutorialType = value;
	}
	void OnClick( GameObject go )
	{
        if (go == RightButton)
		{
			GetNext();
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		}
		else if (go == FullScreenButton && RightButton.activeSelf)
		{
            GetNext();
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		}
		else if (go == LeftButton)
		{
			GetLast();
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
        }
		else if (go == ExitButton)
		{
			OnTutorialFinish();
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
        }
	}
    /// <summary>
    /// Unlocks follow-up tutorials by clearing watched flags that Init set, and marks the suit set
    /// tutorial watched after the shop one so Trigger will refuse it.
    /// </summary>
    private void SetDepedency()
    {
        if (mTutorialType == TutorialTriggerType.FIRST_BOSS)
        {
            if (!GameApp.GetInstance().GetUserState().HasLoginOnline()){
                TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.REGISTER_TUTORIAL, false);
                LoginPageScript.mTurnToRegister = true;
            }
            TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.VOID_TUTORIAL, false);

        }
        else if (mTutorialType == TutorialTriggerType.VOID_TUTORIAL)
        {
            TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.VOID_COMPOSE, false);
        }
        else if (mTutorialType == TutorialTriggerType.SHOP_TUTORIAL)
        {
            TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.SUIT_SET_TUTORIAL, true);
        }
        else if (mTutorialType == TutorialTriggerType.VOID_COMPOSE)
        {
            GameApp.GetInstance().GetUserState().mReadyToShowRate = true;
        }
    }
    public void OnTutorialFinish()
    {
        TextureObject.mainTexture = null;
        Resources.UnloadAsset(currentTexture);
        if (currentTex != null)
        {
            currentTex.SetActive(false);
        }
        if (mTutorialType == TutorialTriggerType.FIRST_MISSION)
        {
            // Trigger finds this screen alive, so it sets type ATTACK_TUTORIAL and refills the
            // list that Fresh reloads; if Trigger returns false (watched or skipped), neither
            // changes and Fresh restarts the current list.
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.ATTACK_TUTORIAL);
            Fresh();
        }
        else if (mTutorialType == TutorialTriggerType.ATTACK_TUTORIAL || 
            mTutorialType == TutorialTriggerType.BOSS_INSTRUCTION)
        {
            // The only branch that resets the time scale to 1 and hides the cursor, before
            // returning to the stage phase.
            Time.timeScale = 1.0f;
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(UIStatus.STAGE);
            Destroy(gameObject);
            VirtualCursorScript._HideCursor();
        }
        else if (mTutorialType == TutorialTriggerType.GAME_STORY)
        {
            // Selects stage 0, sub-stage 1 on normal, saves, and starts that level as a
            // single-player campaign.
            GameApp.GetInstance().GetUserState().SetSelectedStageIndex(0);
            GameApp.GetInstance().GetUserState().SetSelectedSubStageIndex(1);
            GameApp.GetInstance().GetUserState().SetSelectedDifficultMode(EDifficultMode.NORMAL);
            GameApp.GetInstance().Save();
            GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.Single;
            GameApp.GetInstance().GetGameMode().ModePlay = Mode.CamPain;
            if (MenuMusicScript.mInstance != null)
            {
                MenuMusicScript.mInstance.Stop();
            }
            string stageFileName = GameApp.GetInstance().GetUserState().GetLevelConfig(0, 1).levelName;
            MissionSelectUIScript.ShowLoadingPage(EDifficultMode.NORMAL, 0, 1);
            SwVoidDataManager.TryGetRandomDropFromOnline(EDifficultMode.NORMAL, 0, 1, false);
            GameWorld.LoadLevel(stageFileName, ELevelType.GAME);
        }
        else if (mTutorialType == TutorialTriggerType.FIRST_BOSS)
        {
            UserState userState = GameApp.GetInstance().GetUserState();
            // Dialog key shows the stage one-based: stage index 0 and sub-stage 2 give "1-2".
            string stage = (userState.GetSelectedStageIndex() + 1).ToString() + "-" + userState.GetSelectedSubStageIndex().ToString();
            List<UIDialogData> dialogDataList = UserStateUI.GetInstance().StoryDialogManager.LoadDialog(stage);
            GameUIManager.GetInstance().LoadStoryDialog(dialogDataList);
            AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_DIALOGUE);
            Destroy(gameObject);
        }
        else if (mTutorialType == TutorialTriggerType.VOID_TUTORIAL)
        {
            // Destroy is deferred to the end of the frame, so the page change after it still runs;
            // this leads to the custom page, the shop and suit set tutorials to the shop page.
            Destroy(gameObject);
            
            InterMissionScript.GetInstance().ChangePage(InterMissionPageType.Custom);
        }
        else if (mTutorialType == TutorialTriggerType.SHOP_TUTORIAL)
        {
            Destroy(gameObject);
            InterMissionScript.GetInstance().ChangePage(InterMissionPageType.Shop);
        }
        else if (mTutorialType == TutorialTriggerType.SUIT_SET_TUTORIAL)
        {
            Destroy(gameObject);
            InterMissionScript.GetInstance().ChangePage(InterMissionPageType.Shop);
        }
        else if (mTutorialType == TutorialTriggerType.VOID_COMPOSE)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Scales a label by screen width over 1136 and shifts it down by half the height left over a
    /// 640-high area at that scale. At 2272x1536: ratio 2, delta (1536-1280)/2 = 128, so (100,-50)
    /// ends at (200,-228).
    /// </summary>
    public void SetRelativePosition(Transform textTransfrom)
    {
        float ratio = (float)Screen.width / 1136.0f;
        textTransfrom.localScale = new Vector3(ratio, ratio, 1);
        float delta = (Screen.height - 640.0f * ratio) / 2; 
        textTransfrom.localPosition *= ratio;
        textTransfrom.localPosition += Vector3.down * delta;
    }
    void OnEnable()
    {
        // The cursor shown here is hidden again only in the attack and boss instruction finish
        // branch.
        VirtualCursorScript._ShowCursor();
    }
}
