/*
 * Runs the in-level mission panel. Awake caches the stage's missions into arrays parallel to
 * m_MissionSummaryArray and sets up labels, boss bars and the clock, and OnUIUpdate refreshes them
 * each frame. Outside callers drive the event parts: OnSubMissionComplete queues completion
 * notices that OnUIUpdate retires one by one, RefreshMission pulses the details button for a few
 * seconds, and OnWin or OnFail start a timed banner sequence that OnUIUpdate steps through.
 * m_Instance holds the last awakened panel for that access. Notices and banners are timed with
 * NGUI RealTime, while list collapse uses Time.time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class MissionDetailsHUD : GameUI
{
    public static MissionDetailsHUD m_Instance;
    public GameObject m_DetailsButton;
    public GameObject m_MainBackground;
    public GameObject m_SubBackground;
    public UITweenPlayer m_SubMissionTween;
    public UILabel[] m_MissionSummaryArray;
    public UISprite[] m_MissionProgressArray;
    public GameObject m_Boss2Obj;
    public UISprite m_Boss2HPSprite;
    public GameObject m_MainMissionScrollObject;
    public UILabel m_ScrollLabelOnSubComplete;
    public UISprite m_ClockBackground;
    public UILabel m_MissionClock;
    public UISprite m_ProgressBarForward;
    public GameObject m_ProgressBarBackground;
    public GameObject m_Win;
    public GameObject m_Fail;
    public GameObject m_Retreat;
    /// <summary>
    /// True while the sub-mission list is open; it collapses mStayTime seconds after
    /// mLastPressTime.
    /// </summary>
    private bool mSubMissionActive;
    private float mLastPressTime;
    private float mStayTime;
    /// <summary>
    /// These arrays are all sized to the summary label count and indexed by slot. Slot 0 is the
    /// main mission, and only slots below Global.MISSION_SIZE are filled.
    /// </summary>
    private Mission[] mMissionArray;
    private Timer mMissionStatusTimer = new Timer();
    /// <summary>
    /// Latched per slot: once a slot is true, OnUIUpdate stops recoloring it.
    /// </summary>
    private bool[] mMissionCompleteArray;
    private EMissionProcess[] mMissionProcessArray;
    private bool mIsTimeBlinking;
    /// <summary>
    /// This is the number of completion notices still shown, each lasting mMainMissionScrollTime
    /// real seconds. mCompleteScrollSubName holds their text in the same order.
    /// </summary>
    private int mMainMissionScrollCount;
    private float mMainMissionScrollDuration = 0.5f;
    private float mMainMissionScrollSpace = 28f;
    private List<string> mCompleteScrollSubName = new List<string>();
    private float mMainMissionScrollTime = 2.5f;
    private float mLastScrollTime = 999999f;
    /// <summary>
    /// This timer ends the details button highlight that RefreshMission begins.
    /// </summary>
    private Timer mMissionRefreshEffectTimer;
    public UISprite[] m_WinSweepSprites1;
    public UISprite[] m_WinSweepSprites2;
    public UISprite[] m_LoseSweepSprites1;
    public UISprite[] m_LoseSweepSprites2;
    public TweenAlpha m_WinBlink;
    public TweenAlpha m_LoseBlink;
    /// <summary>
    /// The result banner steps run in order, with win skipping FAIL_MOVE. After TWEEN_OUT the state
    /// moves past 5, where no case matches.
    /// </summary>
    private const int WAITING_RESULT_STATE_INIT = 0;
    private const int WAITING_RESULT_STATE_SWEEP_1 = 1;
    private const int WAITING_RESULT_STATE_SWEEP_2 = 2;
    private const int WAITING_RESULT_STATE_BLINKING = 3;
    private const int WAITING_RESULT_STATE_FAIL_MOVE = 4;
    private const int WAITING_RESULT_STATE_TWEEN_OUT = 5;
    private int mWaitingResultState;
    private bool mIsWaitingResultState_Win;
    private bool mIsWaitingResultState_Lose;
    private float mWaitingResultStateTime;
    private float mWaitingForSweepEffect1Time = 1f;
    private float mWaitingForSweepEffect2Time = 0.3f;
    private float mWaitingForBlinkingTime = 0.2f;
    private float mWaitingForFailMoveTime = 0.3f;
    private float mWaitingForTweenOutTime = 1.2f;

    private void Awake()
    {
        this.mMissionRefreshEffectTimer = new Timer(3f, false);
        m_Instance = this;
        UIEventListener listener = UIEventListener.Get(this.m_DetailsButton);
        listener.onClick += new UIEventListener.VoidDelegate(this.OnClickDetailButton);
        listener.onPress += new UIEventListener.BoolDelegate(this.OnPressDetailButton);
        this.m_Boss2Obj.SetActive(false);
        this.mSubMissionActive = true;
        this.mLastPressTime = Time.time;
        this.mStayTime = 4f;
        this.mMissionArray = new Mission[this.m_MissionSummaryArray.Length];
        this.mMissionCompleteArray = new bool[this.m_MissionSummaryArray.Length];
        this.mMissionProcessArray = new EMissionProcess[this.m_MissionSummaryArray.Length];
        for (int i = 0; i < this.mMissionArray.Length; i++)
        {
            // Label slots at or beyond Global.MISSION_SIZE keep null missions and default flags.
            if (i >= Global.MISSION_SIZE)
            {
                continue;
            }
            this.mMissionArray[i] = MissionManager.GetInstance().GetCurrentStageMission(i);
            if (this.mMissionArray[i] == null)
            {
                Debug.LogError("Mission is NULL, mission id = " + (i + 1));
                continue;
            }
            if (i == 0)
            {
                // The main mission summary is flattened to one line; sub-mission texts keep their
                // line breaks.
                this.m_MissionSummaryArray[i].text = Regex.Replace(this.mMissionArray[i].SummaryText, @"[\n\r]", String.Empty);
            }
            else
            {
                this.m_MissionSummaryArray[i].text = this.mMissionArray[i].SummaryText;
            }
            this.mMissionCompleteArray[i] = this.mMissionArray[i].IsComplete();
            this.mMissionProcessArray[i] = this.mMissionArray[i].Process;
            if (this.mMissionArray[i].IsComplete())
            {
                if (i == 0)
                {
                    this.m_MissionSummaryArray[i].color = UIConstant.COLOR_MISSION_SUMMARY_SUCCESS;
                }
                else
                {
                    this.m_MissionSummaryArray[i].color = UIConstant.COLOR_SUB_MISSION_SUMMARY_SUCCESS;
                }
            }
            else
            {
                this.m_MissionSummaryArray[i].color = UIConstant.COLOR_MISSION_SUMMARY_IN_PROGRESS;
            }
            // A boss main mission uses a different bar sprite, and the second boss HP bar shows
            // only when a second boss type is set.
            if (this.mMissionArray[i].IsMainMission && this.mMissionArray[i].Type == MissionType.BOSS)
            {
                this.m_MissionProgressArray[i].spriteName = "bar_51_full";
                Debug.Log("GameApp.GetInstance().GetUserState().Boss2Type" + GameApp.GetInstance().GetUserState().Boss2Type);
                this.m_Boss2Obj.SetActive(GameApp.GetInstance().GetUserState().Boss2Type != EnemyType.NA);
            }
        }
        // Needs a mission in slot 0. Boss stages refresh status every 0.1 s, ten times as often as
        // other stages.
        if (this.mMissionArray[0].Type == MissionType.BOSS)
        {
            this.mMissionStatusTimer.SetTimer(0.1f, false);
        }
        else
        {
            this.mMissionStatusTimer.SetTimer(1f, false);
        }
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        VSClock clock = (world != null) ? world.MissionClock : null;
        // Survival counts up, showing elapsed time with an NGUI color tag, while other modes show
        // time left. For example, 125 s gives 125/60 = 2 and 125%60 = 5, so "02 : 05".
        if (clock != null)
        {
            string clockText = String.Empty;
            if (MissionManager.GetInstance().GetCurrentStageMission(0).Type == MissionType.SURVIVAL)
            {
                clockText = String.Format("[00ffea]{0:D2} : {1:D2}", ((int)clock.GetCurrentTime()) / 60, ((int)clock.GetCurrentTime()) % 60);
                this.m_ClockBackground.spriteName = "clock_bk";
            }
            else
            {
                clockText = String.Format("{0:D2} : {1:D2}", ((int)clock.GetTimeLeft()) / 60, ((int)clock.GetTimeLeft()) % 60);
                this.m_ClockBackground.spriteName = "clock_bk";
            }
            this.m_MissionClock.text = clockText;
        }
        else
        {
            this.m_MissionClock.gameObject.SetActive(false);
            this.m_ClockBackground.gameObject.SetActive(false);
        }
        // The optional progress bar and all result banners stay hidden until SetProgressBarActive,
        // OnWin or OnFail.
        this.m_ProgressBarForward.gameObject.SetActive(false);
        this.m_ProgressBarBackground.SetActive(false);
        this.m_Win.SetActive(false);
        this.m_Fail.SetActive(false);
        this.m_Retreat.SetActive(false);
        this.m_ScrollLabelOnSubComplete.text = String.Empty;
        // Stays paused until RefreshMission starts the highlight.
        this.mMissionRefreshEffectTimer.Pause();
    }

    private void Start()
    {
        // Backdating the last press by mStayTime makes the first frame with time advanced collapse
        // the list, which Awake left marked open.
        this.mLastPressTime = Time.time - this.mStayTime;
        return;
    }

    protected override void OnUIUpdate()
    {
        // Pulse tweens are disabled on collapse, which leaves labels at whatever scale they
        // reached; OnClickDetailButton resets them to one.
        if (this.mSubMissionActive && Time.time - this.mLastPressTime > this.mStayTime)
        {
            foreach (UILabel label in this.m_MissionSummaryArray)
            {
                TweenScale tween = label.gameObject.GetComponent<TweenScale>();
                if (tween != null)
                {
                    tween.enabled = false;
                }
            }
            this.mSubMissionActive = false;
            this.m_SubMissionTween.PlayReverse();
        }

        GameWorld world = GameApp.GetInstance().GetGameWorld();
        VSClock clock = (world != null) ? world.MissionClock : null;
        // The clock objects are shown again on any frame where the world has a clock, so a clock
        // created after Awake still appears.
        if (clock != null)
        {
            this.m_MissionClock.gameObject.SetActive(true);
            this.m_ClockBackground.gameObject.SetActive(true);
            if (MissionManager.GetInstance().GetCurrentStageMission(0).Type == MissionType.SURVIVAL)
            {
                this.m_MissionClock.text = String.Format("[00ffea]{0:D2} : {1:D2}", ((int)clock.GetCurrentTime()) / 60, ((int)clock.GetCurrentTime()) % 60);
            }
            else
            {
                this.m_MissionClock.text = String.Format("{0:D2} : {1:D2}", ((int)clock.GetTimeLeft()) / 60, ((int)clock.GetTimeLeft()) % 60);
                // Under 30 s left, the countdown turns yellow. It also starts a 1 s ping-pong
                // alpha blink down to 0, only once thanks to mIsTimeBlinking.
                if (clock.GetTimeLeft() < 30f)
                {
                    this.m_MissionClock.color = Color.yellow;
                    if (!this.mIsTimeBlinking)
                    {
                        this.mIsTimeBlinking = true;
                        TweenAlpha blink = TweenAlpha.Begin(this.m_MissionClock.gameObject, 1f, 0f);
                        blink.style = UITweener.Style.PingPong;
                    }
                }
            }
        }
        else
        {
            this.m_MissionClock.gameObject.SetActive(false);
            this.m_ClockBackground.gameObject.SetActive(false);
        }

        // Ready and Do gate this refresh to the interval set in Awake.
        if (this.mMissionStatusTimer.Ready())
        {
            this.mMissionStatusTimer.Do();
            for (int i = 0; i < this.mMissionArray.Length; i++)
            {
                if (i >= Global.MISSION_SIZE)
                {
                    continue;
                }
                // Main mission labels show live progress text, flattened to one line.
                if (this.mMissionArray[i].IsMainMission)
                {
                    this.m_MissionSummaryArray[i].text = Regex.Replace(this.mMissionArray[i].GetProgressText(), @"[\n\r]", String.Empty);
                }
                // Color changes only when Process differs from the cached value: SUCCESS and FAIL
                // recolor, and any other change only updates the cache. Once IsAtLeastHalfComplete
                // returns true, the slot is latched and skipped here.
                if (!this.mMissionCompleteArray[i])
                {
                    this.mMissionCompleteArray[i] = this.mMissionArray[i].IsAtLeastHalfComplete();
                    if (this.mMissionProcessArray[i] != this.mMissionArray[i].Process)
                    {
                        this.mMissionProcessArray[i] = this.mMissionArray[i].Process;
                        if (this.mMissionArray[i].Process == EMissionProcess.SUCCESS)
                        {
                            this.m_MissionSummaryArray[i].color = UIConstant.COLOR_MISSION_SUMMARY_SUCCESS;
                        }
                        else if (this.mMissionArray[i].Process == EMissionProcess.FAIL)
                        {
                            this.m_MissionSummaryArray[i].color = UIConstant.COLOR_MISSION_SUMMARY_FAIL;
                        }
                    }
                }
                // Progress bars refresh on every tick, latched or not.
                this.m_MissionProgressArray[i].fillAmount = this.mMissionArray[i].GetProgressPercentage();
                if (this.mMissionArray[i].IsMainMission && this.mMissionArray[i].Type == MissionType.BOSS && GameApp.GetInstance().GetUserState().Boss2Type != EnemyType.NA)
                {
                    this.m_Boss2HPSprite.fillAmount = (this.mMissionArray[i] as MissionBoss).GetBoss2ProgressPercentage();
                }
            }
        }

        // Each notice stays mMainMissionScrollTime real seconds; then the oldest line is dropped
        // and OnSubMissionNoticeFinished restarts the wait. For example, two ids in one call give
        // a count of 2: at 2.5 s one line goes, and at 5 s the second goes and the panel slides
        // back down.
        if (this.mMainMissionScrollCount > 0)
        {
            if ((RealTime.time - this.mLastScrollTime) > this.mMainMissionScrollTime)
            {
                this.mMainMissionScrollCount--;
                if (this.mCompleteScrollSubName.Count > 0)
                {
                    this.mCompleteScrollSubName.RemoveAt(0);
                }
                this.OnSubMissionNoticeFinished();
            }
        }
        else
        {
            // With no notices, the start time is kept ahead of now; OnSubMissionComplete sets it
            // again when a notice arrives.
            this.mLastScrollTime = RealTime.time + 1f;
        }

        // Ends the RefreshMission highlight: it restores the unpressed background and stops the
        // button's ping-pong scale.
        if (this.mMissionRefreshEffectTimer.Ready())
        {
            this.mMissionRefreshEffectTimer.Pause();
            this.OnPressDetailButton(this.m_DetailsButton, false);
            this.m_DetailsButton.GetComponent<TweenScale>().style = UITweener.Style.Once;
            this.m_DetailsButton.GetComponent<TweenScale>().Reset();
        }

        // Everything below runs only after OnWin or OnFail.
        if (!this.mIsWaitingResultState_Win && !this.mIsWaitingResultState_Lose)
        {
            return;
        }

        // After 1 s the first sweep set shows, 0.3 s later the second set, and 0.2 s later the
        // blink starts. Win then waits 1.2 s before sliding out, while lose passes through
        // FAIL_MOVE first.
        switch (this.mWaitingResultState)
        {
            case WAITING_RESULT_STATE_INIT:
                this.mWaitingResultState = WAITING_RESULT_STATE_SWEEP_1;
                break;

            case WAITING_RESULT_STATE_SWEEP_1:
                if (this.mWaitingResultStateTime >= this.mWaitingForSweepEffect1Time)
                {
                    this.mWaitingResultStateTime = 0f;
                    this.mWaitingResultState = WAITING_RESULT_STATE_SWEEP_2;
                    if (this.mIsWaitingResultState_Win)
                    {
                        foreach (UISprite sprite in this.m_WinSweepSprites1)
                        {
                            sprite.gameObject.SetActive(true);
                        }
                    }
                    else if (this.mIsWaitingResultState_Lose)
                    {
                        foreach (UISprite sprite in this.m_LoseSweepSprites1)
                        {
                            sprite.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case WAITING_RESULT_STATE_SWEEP_2:
                if (this.mWaitingResultStateTime >= this.mWaitingForSweepEffect2Time)
                {
                    this.mWaitingResultStateTime = 0f;
                    this.mWaitingResultState = WAITING_RESULT_STATE_BLINKING;
                    if (this.mIsWaitingResultState_Win)
                    {
                        foreach (UISprite sprite in this.m_WinSweepSprites2)
                        {
                            sprite.gameObject.SetActive(true);
                        }
                    }
                    else if (this.mIsWaitingResultState_Lose)
                    {
                        foreach (UISprite sprite in this.m_LoseSweepSprites2)
                        {
                            sprite.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            case WAITING_RESULT_STATE_BLINKING:
                if (this.mWaitingResultStateTime >= this.mWaitingForBlinkingTime)
                {
                    this.mWaitingResultStateTime = 0f;
                    if (this.mIsWaitingResultState_Win)
                    {
                        this.mWaitingResultState = WAITING_RESULT_STATE_TWEEN_OUT;
                        this.m_WinBlink.Reset();
                        this.m_WinBlink.PlayForward();
                    }
                    else if (this.mIsWaitingResultState_Lose)
                    {
                        this.mWaitingResultState = WAITING_RESULT_STATE_FAIL_MOVE;
                        this.m_LoseBlink.Reset();
                        this.m_LoseBlink.PlayForward();
                    }
                }
                break;

            // This step does not reset the elapsed time, so TWEEN_OUT's 1.2 s check still counts
            // from the blink start. The fail banner therefore slides at the same point as the win
            // banner.
            case WAITING_RESULT_STATE_FAIL_MOVE:
                if (this.mWaitingResultStateTime >= this.mWaitingForFailMoveTime)
                {
                    this.mWaitingResultState = WAITING_RESULT_STATE_TWEEN_OUT;
                }
                break;

            case WAITING_RESULT_STATE_TWEEN_OUT:
                if (this.mWaitingResultStateTime >= this.mWaitingForTweenOutTime)
                {
                    // The state becomes 6, which no case handles, so the sequence stops. The win
                    // banner slides 1280 units left and the fail banner 768 units down, both over
                    // 0.7 s.
                    this.mWaitingResultState = this.mWaitingResultState + 1;
                    if (this.mIsWaitingResultState_Win)
                    {
                        TweenPosition.Begin(this.m_Win, 0.7f, new Vector3(-1280f, 0f, 0f));
                    }
                    else if (this.mIsWaitingResultState_Lose)
                    {
                        TweenPosition.Begin(this.m_Fail, 0.7f, new Vector3(0f, -768f, 0f));
                    }
                }
                break;
        }
        // Uses NGUI's real delta time, so the sequence keeps running when game time is slowed.
        this.mWaitingResultStateTime = this.mWaitingResultStateTime + RealTime.deltaTime;
    }

    private void OnClickDetailButton(GameObject go)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
        this.m_SubMissionTween.PlayForward();
        // Opening the list restarts the 4 s stay and resets label scale left by stopped pulse
        // tweens.
        this.mLastPressTime = Time.time;
        this.mStayTime = 4f;
        this.mSubMissionActive = true;
        foreach (UILabel label in this.m_MissionSummaryArray)
        {
            label.transform.localScale = Vector3.one;
            TweenScale tween = label.gameObject.GetComponent<TweenScale>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }
    }

    /// <summary>
    /// Shows the pressed background sprite while the button is held. RefreshMission and OnUIUpdate
    /// also call this directly to set and clear the highlight.
    /// </summary>
    private void OnPressDetailButton(GameObject go, bool isPress)
    {
        if (go == this.m_DetailsButton)
        {
            if (isPress)
            {
                this.m_MainBackground.GetComponent<UISprite>().spriteName = "bar_quest_u";
            }
            else
            {
                this.m_MainBackground.GetComponent<UISprite>().spriteName = "bar_quest";
            }
        }
    }

    /// <summary>
    /// idList holds label slot indices, and ids at or past the label count are skipped. Each valid
    /// id pulses its label to 1.5x, adds its text as a notice line and raises the count. The panel
    /// then lifts by mMainMissionScrollSpace, and the notice label blinks after a 0.5 s delay.
    /// </summary>
    public void OnSubMissionComplete(List<int> idList)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_PROGRESS);
        for (int i = 0; i < idList.Count; i++)
        {
            if (idList[i] < this.m_MissionSummaryArray.Length)
            {
                TweenScale scale = TweenScale.Begin(this.m_MissionSummaryArray[idList[i]].gameObject, 0.5f, 1.5f * Vector3.one);
                scale.style = UITweener.Style.PingPong;
                this.mCompleteScrollSubName.Add(this.m_MissionSummaryArray[idList[i]].text + "\n");
                this.mMainMissionScrollCount = this.mMainMissionScrollCount + 1;
            }
        }
        this.SetScrollLabelText();
        Vector3 target = this.m_MainMissionScrollObject.transform.localPosition + (Vector3.up * this.mMainMissionScrollSpace);
        TweenPosition.Begin(this.m_MainMissionScrollObject, this.mMainMissionScrollDuration, target);
        this.m_ScrollLabelOnSubComplete.gameObject.AddComponent("TweenAlpha");
        TweenAlpha alpha = this.m_ScrollLabelOnSubComplete.GetComponent<TweenAlpha>();
        alpha.style = UITweener.Style.PingPong;
        alpha.delay = 0.5f;
        alpha.from = 1f;
        alpha.to = 0f;
        alpha.duration = 0.4f;
        // Starts the wait for the first notice to expire.
        this.mLastScrollTime = RealTime.time;
    }

    public void OnSubMissionNoticeFinished()
    {
        // Restarts the wait for the next notice; the panel lowers only once the count reaches
        // zero.
        this.mLastScrollTime = RealTime.time;
        if (this.mMainMissionScrollCount == 0)
        {
            Vector3 target = this.m_MainMissionScrollObject.transform.localPosition - (Vector3.up * this.mMainMissionScrollSpace);
            TweenPosition.Begin(this.m_MainMissionScrollObject, this.mMainMissionScrollDuration, target);
        }
        this.SetScrollLabelText();
    }

    /// <summary>
    /// Rebuilds the label from the queue; each entry already ends with a newline.
    /// </summary>
    public void SetScrollLabelText()
    {
        this.m_ScrollLabelOnSubComplete.text = String.Empty;
        for (int i = 0; i < this.mCompleteScrollSubName.Count; i++)
        {
            this.m_ScrollLabelOnSubComplete.text = this.m_ScrollLabelOnSubComplete.text + this.mCompleteScrollSubName[i];
        }
    }

    public void SetProgressBarActive(bool active)
    {
        this.m_ProgressBarForward.gameObject.SetActive(active);
        this.m_ProgressBarBackground.SetActive(active);
        return;
    }

    /// <summary>
    /// progress is a fill fraction, from 0 empty to 1 full.
    /// </summary>
    public void SetProgressBar(float progress)
    {
        this.m_ProgressBarForward.fillAmount = progress;
        return;
    }

    /// <summary>
    /// The two flags are set exclusively, so only one banner set animates in OnUIUpdate.
    /// </summary>
    public void OnWin()
    {
        this.mIsWaitingResultState_Win = true;
        this.mIsWaitingResultState_Lose = false;
        this.m_Win.SetActive(true);
    }

    public void OnFail()
    {
        this.mIsWaitingResultState_Lose = true;
        this.mIsWaitingResultState_Win = false;
        // INFINITE stages show the retreat banner instead of the fail one.
        if (this.mMissionArray[0].Type == MissionType.INFINITE)
        {
            this.m_Retreat.SetActive(true);
        }
        else
        {
            this.m_Fail.SetActive(true);
        }
    }

    /// <summary>
    /// Only hides the banners; the result state and flags stay as they are.
    /// </summary>
    public void ClearMessage()
    {
        this.m_Win.SetActive(false);
        this.m_Fail.SetActive(false);
        this.m_Retreat.SetActive(false);
    }

    /// <summary>
    /// Highlights the details button with the pressed sprite and a 1.2x ping-pong scale until
    /// mMissionRefreshEffectTimer is ready.
    /// </summary>
    public void RefreshMission()
    {
        this.mMissionRefreshEffectTimer.Do();
        this.OnPressDetailButton(this.m_DetailsButton, true);
        this.m_DetailsButton.GetComponent<TweenScale>().to = Vector3.one*1.2f;
        this.m_DetailsButton.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
        this.m_DetailsButton.GetComponent<TweenScale>().PlayForward();
        return;
    }
}
