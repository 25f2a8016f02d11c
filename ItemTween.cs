/*
 * Slides the item bar in and out with a TweenPosition: playing forward shows it and playing in
 * reverse hides it. A click on the bar button, an added kill streak, or low HP with a restore item
 * in the bar plays it forward. Update plays it back once tweenTimer is ready and hiding is
 * enabled. Each finished tween sets the button and the bar's colliders to match where the bar
 * ended up.
 */
using UnityEngine;

public class ItemTween : MonoBehaviour {

	public GameObject ItemBarBtn;
	public GameObject Items;
	public GameObject KillStreaks;
	static ItemTween mInstance;
    /// <summary>
    /// True only when the user's hide setting is on and the mode is not VS; Fresh recomputes it
    /// after either changes.
    /// </summary>
    bool enableHide = false;
    UserState state;

    BoxCollider[] itemColliders;
    BoxCollider[] killStreakColliders;

	private TweenPosition tween;
	private Vector3 position;
	private Timer tweenTimer = new Timer();

	void Awake() {
		mInstance = this;
	}

	// Use this for initialization
	void Start () {
		tween = gameObject.GetComponent<TweenPosition>();
		position = tween.to;
		UIEventListener.Get(ItemBarBtn).onClick += OnClick;
		EventDelegate.Add(tween.onFinished, OnFinished);
		tweenTimer.SetTimer(5, false);

        itemColliders = Items.GetComponentsInChildren<BoxCollider>();
        // Starts empty so OnFinished can loop over it before any kill streak has been added.
        killStreakColliders = new BoxCollider[0];

        state = GameApp.GetInstance().GetUserState();
        enableHide = state.GetItemHide() && !GameApp.GetInstance().GetGameMode().IsVSMode();

    }

	public void RefreshAfterAddKillStreak() {

        killStreakColliders = KillStreaks.GetComponentsInChildren<BoxCollider>();
        tween.PlayForward();
    }

    public void Fresh()
    {
        enableHide = state.GetItemHide() && !GameApp.GetInstance().GetGameMode().IsVSMode();
    }

	// Update is called once per frame
	void Update () {
		if(tweenTimer.Ready()) {
			// Only reverses from the fully shown 'to' position captured in Start, not while the
			// bar is still sliding.
			if(gameObject.transform.localPosition == position && enableHide)
				tween.PlayReverse();
		}
	}

	void OnDestroy() {
		mInstance = null;
	}

	public static ItemTween GetInstance() {return mInstance;}
	void OnFinished() {
		tweenTimer.Do();
		
		if(gameObject.transform.localPosition == tween.from) {
			ItemBarBtn.SetActive(true);
            
            foreach(BoxCollider collider in itemColliders)
            {
                // The null checks cover buttons already destroyed after use, which Unity compares
                // equal to null.
                if(collider != null) collider.enabled = false;
            }
            foreach (BoxCollider collider in killStreakColliders)
            {
                if (collider != null) collider.enabled = false;
            }
		}
		else {
			ItemBarBtn.SetActive(false);

            foreach (BoxCollider collider in itemColliders)
            {
                if (collider != null) collider.enabled = true;
            }
            foreach (BoxCollider collider in killStreakColliders) 
            {
                if (collider != null) collider.enabled = true;
            }
		}
	}

	void OnClick(GameObject go) {
		if(go == ItemBarBtn) {
			tween.PlayForward();
		}
	}

	public void AutoPopupWhenLowHp() {
		ItemButton[] items = Items.GetComponentsInChildren<ItemButton>();
		foreach(ItemButton button in items) {
			Item tmp = GameApp.GetInstance().GetUserState().GetItems()[button.ItemID];
			if(tmp.IsHpRestore()) {
				tween.PlayForward();
				break;
			}
		}
	}
}
