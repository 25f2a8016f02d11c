/*
 * Keeps the control options screen in step with the shared UserState. Start reads every stored
 * setting into local flags, sets the slider from the stored sensitivity, and routes the slider,
 * every on/off button and every tip object to two handlers. OnClick updates the matching local
 * flag and UserState setter together, or opens a tip, and then always calls UpdateSprite, which
 * redraws every on/off sprite pair from the local flags. The slider handler writes straight to
 * UserState without touching any local field.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlPageScript : MonoBehaviour {
	/// <summary>
	/// Fetched in Start, and every handler writes through it, so no handler may run before Start
	/// has finished.
	/// </summary>
	private UserState State;
	private bool mGravityOn;
	private bool mItemHideOn;
	/// <summary>
	/// Read once in Start to place the slider; the stored value is on a 0–10 scale.
	/// </summary>
	private byte TouchInputSensitivity;
	private bool mSkipDialog;
	private bool mAutoHide;
	private bool mChangeSide;
	private bool mSkipTutorial;
	private bool mPVEAutoAim;
	private bool mPVPAutoAim;
	private bool mSteadyModeOn;
	private bool mSmoothMoveOn;
	private bool mLeftRevert;
	private bool mRightRevert;
	/// <summary>
	/// OnClick finds the option by comparing the clicked object by reference against these fields
	/// in a fixed order, so if two fields held the same object, only the first matching branch
	/// would run.
	/// </summary>
	public GameObject AutoHideOnBtn;
	public GameObject AutoHideOffBtn;
	public GameObject GravityOnBtn;
	public GameObject GravityOffBtn;
	public GameObject ItemHideOnBtn;
	public GameObject ItemHideOffBtn;
	public GameObject SkipDialogOnBtn;
	public GameObject SKipDialogOffBtn;
	public GameObject ChangeSideOnBtn;
	public GameObject ChangeSideOffBtn;
	public GameObject PVEAutoAimOnBtn;
	public GameObject PVEAutoAimOffBtn;
	public GameObject PVPAutoAimOnBtn;
	public GameObject PVPAutoAimOffBtn;
	public GameObject SteadyModeOnBtn;
	public GameObject SteadyModeOffBtn;
	public GameObject SmoothMoveOnBtn;
	public GameObject SmoothMoveOffBtn;
	public GameObject LeftRevertOnBtn;
	public GameObject LeftRevertOffBtn;
	public GameObject RightRevertOnBtn;
	public GameObject RightRevertOffBtn;
	public UISlider Sensitivity;
	/// <summary>
	/// After each UpdateSprite call, exactly one sprite of every on/off pair is active.
	/// </summary>
	public GameObject AutoHideOnSprite;
	public GameObject AutoHideOffSprite;
	public GameObject GravityOnSprite;
	public GameObject GravityOffSprite;
	public GameObject ItemHideOnSprite;
	public GameObject ItemHideOffSprite;
	public GameObject SkipDialogOnSprite;
	public GameObject SkipDialogOffSpite;
	public GameObject ChangeSideOnSprite;
	public GameObject ChangeSideOffSprite;
	public GameObject PVEAutoAimOnSprite;
	public GameObject PVEAutoAimOffSprite;
	public GameObject PVPAutoAimOnSprite;
	public GameObject PVPAutoAimOffSprite;
	public GameObject SteadyModeOnSprite;
	public GameObject SteadyModeOffSprite;
	public GameObject SmoothMoveOnSprite;
	public GameObject SmoothMoveOffSprite;
	public GameObject LeftRevertOnSprite;
	public GameObject LeftRevertOffSprite;
	public GameObject RightRevertOnSprite;
	public GameObject RightRevertOffSprite;
	/// <summary>
	/// Order matters: the entry at index i opens the tip whose key ends in i+1.
	/// </summary>
	public List<GameObject> Tips = new List<GameObject>();

	// Use this for initialization
	void Start () {
		// All settings are read before any handler is hooked up, so the first UpdateSprite call
		// shows the stored values.
		State = GameApp.GetInstance().GetUserState();
		this.TouchInputSensitivity = State.TouchInputSensitivity;
		// Maps the stored 0–10 value onto the slider's 0–1 range; for example, a stored 7 gives
		// 0.7.
		Sensitivity.value = (float)this.TouchInputSensitivity/10.0f;
		this.mGravityOn = State.GetGravity();
		this.mItemHideOn = State.GetItemHide();
		this.mSkipDialog = State.GetSkipDialog();
		this.mAutoHide = State.GetAutoHide();
		this.mChangeSide = State.GetChangeSide();
		this.mSkipTutorial = State.GetSkipTutorial();
		this.mPVEAutoAim = State.GetPVEAutoAim();
		this.mPVPAutoAim = State.GetPVPAutoAim();
		this.mSteadyModeOn = State.GetSteadyModeOn();
		this.mSmoothMoveOn = State.GetSmoothMoveOn();
		// The left flag maps to the horizontal joystick setting and the right flag to the vertical
		// one, both here and in OnClick.
		this.mLeftRevert = State.GetHorizontalJoyStickRevert();
		this.mRightRevert = State.GetVerticalJoyStickRevert();
		
		// The slider's value is set above before OnChange is registered, so that first assignment
		// cannot write back to UserState.
		EventDelegate.Add(Sensitivity.onChange, OnChange);
		UIEventListener.Get(this.AutoHideOnBtn).onClick += OnClick;
		UIEventListener.Get(this.AutoHideOffBtn).onClick += OnClick;
		UIEventListener.Get(this.GravityOnBtn).onClick += OnClick;
		UIEventListener.Get(this.GravityOffBtn).onClick += OnClick;
		UIEventListener.Get(this.ItemHideOnBtn).onClick += OnClick;
		UIEventListener.Get(this.ItemHideOffBtn).onClick += OnClick;
		UIEventListener.Get(this.SkipDialogOnBtn).onClick += OnClick;
		UIEventListener.Get(this.SKipDialogOffBtn).onClick += OnClick;
		UIEventListener.Get(this.ChangeSideOnBtn).onClick += OnClick;
		UIEventListener.Get(this.ChangeSideOffBtn).onClick += OnClick;
		UIEventListener.Get(this.PVEAutoAimOnBtn).onClick += OnClick;
		UIEventListener.Get(this.PVEAutoAimOffBtn).onClick += OnClick;
		UIEventListener.Get(this.PVPAutoAimOnBtn).onClick += OnClick;
		UIEventListener.Get(this.PVPAutoAimOffBtn).onClick += OnClick;
		UIEventListener.Get(this.SteadyModeOnBtn).onClick += OnClick;
		UIEventListener.Get(this.SteadyModeOffBtn).onClick += OnClick;
		UIEventListener.Get(this.SmoothMoveOnBtn).onClick += OnClick;
		UIEventListener.Get(this.SmoothMoveOffBtn).onClick += OnClick;
		UIEventListener.Get(this.LeftRevertOnBtn).onClick += OnClick;
		UIEventListener.Get(this.LeftRevertOffBtn).onClick += OnClick;
		UIEventListener.Get(this.RightRevertOnBtn).onClick += OnClick;
		UIEventListener.Get(this.RightRevertOffBtn).onClick += OnClick;
		
		// Tip objects share the button handler and are told apart from the buttons only by the
		// final branch of OnClick.
		foreach(var tip in Tips)
		{
			UIEventListener.Get(tip).onClick += OnClick;
		}
		
		// UpdateSprite also plays the menu sound, so opening the page plays it once.
		UpdateSprite();
	}

	/// <summary>
	/// Converts the slider back to the 0–10 scale with rounding; for example, 0.66 becomes 6.6 and
	/// then 7. Since the slider stays between 0 and 1, the result always fits in a byte.
	/// </summary>
	private void OnChange()
	{
		State.TouchInputSensitivity = (byte)Mathf.RoundToInt(Sensitivity.value*10.0f);
	}

	/// <summary>
	/// Draws from the local flags, not from UserState, so a flag must be updated before this runs
	/// for the change to show. It plays the menu sound on every call, including calls after tip
	/// clicks.
	/// </summary>
	void UpdateSprite()
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		// Each block uses the same rule: a true flag shows the On sprite and hides the Off sprite,
		// and a false flag does the reverse.
		if(this.mGravityOn)
		{
			this.GravityOnSprite.SetActive(true);
			this.GravityOffSprite.SetActive(false);
		}
		else
		{
			this.GravityOffSprite.SetActive(true);
			this.GravityOnSprite.SetActive(false);
		}
		if(this.mItemHideOn)
		{
			this.ItemHideOnSprite.SetActive(true);
			this.ItemHideOffSprite.SetActive(false);
		}
		else
		{
			this.ItemHideOffSprite.SetActive(true);
			this.ItemHideOnSprite.SetActive(false);
		}
		if(this.mSkipDialog)
		{
			this.SkipDialogOnSprite.SetActive(true);
			this.SkipDialogOffSpite.SetActive(false);
		}
		else
		{
			this.SkipDialogOffSpite.SetActive(true);
			this.SkipDialogOnSprite.SetActive(false);
		}
		if(this.mAutoHide)
		{
			this.AutoHideOnSprite.SetActive(true);
			this.AutoHideOffSprite.SetActive(false);
		}
		else
		{
			this.AutoHideOffSprite.SetActive(true);
			this.AutoHideOnSprite.SetActive(false);
		}
		if(this.mChangeSide)
		{
			this.ChangeSideOnSprite.SetActive(true);
			this.ChangeSideOffSprite.SetActive(false);
		}
		else
		{
			this.ChangeSideOffSprite.SetActive(true);
			this.ChangeSideOnSprite.SetActive(false);
		}
		if(this.mPVEAutoAim)
		{
			this.PVEAutoAimOnSprite.SetActive(true);
			this.PVEAutoAimOffSprite.SetActive(false);
		}
		else
		{
			this.PVEAutoAimOnSprite.SetActive(false);
			this.PVEAutoAimOffSprite.SetActive(true);
		}
		if(this.mPVPAutoAim)
		{
			this.PVPAutoAimOnSprite.SetActive(true);
			this.PVPAutoAimOffSprite.SetActive(false);
		}
		else
		{
			this.PVPAutoAimOnSprite.SetActive(false);
			this.PVPAutoAimOffSprite.SetActive(true);
		}
		
		if(this.mSteadyModeOn)
		{
			this.SteadyModeOnSprite.SetActive(true);
			this.SteadyModeOffSprite.SetActive(false);
		}
		else
		{
			this.SteadyModeOnSprite.SetActive(false);
			this.SteadyModeOffSprite.SetActive(true);
		}
		
		if(this.mSmoothMoveOn)
		{
			this.SmoothMoveOnSprite.SetActive(true);
			this.SmoothMoveOffSprite.SetActive(false);
		}
		else
		{
			this.SmoothMoveOnSprite.SetActive(false);
			this.SmoothMoveOffSprite.SetActive(true);
		}

		if(this.mLeftRevert)
		{
			this.LeftRevertOnSprite.SetActive(true);
			this.LeftRevertOffSprite.SetActive(false);
		}
		else
		{
			this.LeftRevertOffSprite.SetActive(true);
			this.LeftRevertOnSprite.SetActive(false);
		}

		if(this.mRightRevert)
		{
			this.RightRevertOnSprite.SetActive(true);
			this.RightRevertOffSprite.SetActive(false);
		}
		else
		{
			this.RightRevertOffSprite.SetActive(true);
			this.RightRevertOnSprite.SetActive(false);
		}

		
	}
		
	/// <summary>
	/// At most one branch runs per click. Each option branch sets the local flag and the UserState
	/// setter to the same value, so the drawn sprites and the stored setting agree. Clicking an
	/// option that is already on just writes the same value again.
	/// </summary>
	void OnClick(GameObject go)
	{
		
		if(go == this.GravityOnBtn)
		{
			this.mGravityOn = true;
			State.SetGravity(true);
		}
		else if(go == this.GravityOffBtn)
		{
			this.mGravityOn = false;
			State.SetGravity(false);
		}
		else if(go == this.ItemHideOnBtn)
		{
			this.mItemHideOn = true;
			State.SetItemHide(true);
		}
		else if(go == this.ItemHideOffBtn)
		{
			this.mItemHideOn = false;
			State.SetItemHide(false);
		}
		else if(go == this.SkipDialogOnBtn)
		{
			this.mSkipDialog = true;
			State.SetSkipDialog(true);
		}
		else if(go == this.SKipDialogOffBtn)
		{
			this.mSkipDialog = false;
			State.SetSkipDialog(false);
		}
		else if(go == this.AutoHideOnBtn)
		{
			this.mAutoHide = true;
			State.SetAutoHide(true);
		}
		else if(go == this.AutoHideOffBtn)
		{
			this.mAutoHide = false;
			State.SetAutoHide(false);
		}
		else if(go == this.ChangeSideOnBtn)
		{
			this.mChangeSide = true;
			State.SetChangeSide(true);
		}
		else if(go == this.ChangeSideOffBtn)
		{
			this.mChangeSide = false;
			State.SetChangeSide(false);
		}
		else if(go == this.PVEAutoAimOnBtn)
		{
			this.mPVEAutoAim = true;
			State.SetPVEAutoAim(true);
		}
		else if(go == this.PVEAutoAimOffBtn)
		{
			this.mPVEAutoAim = false;
			State.SetPVEAutoAim(false);
		}
		else if(go == this.PVPAutoAimOnBtn)
		{
			this.mPVPAutoAim = true;
			State.SetPVPAutoAim(true);
		}
		else if(go == this.PVPAutoAimOffBtn)
		{
			this.mPVPAutoAim = false;
			State.SetPVPAutoAim(false);
		}
		else if(go == this.SteadyModeOnBtn)
		{
			this.mSteadyModeOn = true;
			State.SetSteadyModeOn(true);
		}
		else if(go == this.SteadyModeOffBtn)
		{
			this.mSteadyModeOn = false;
			State.SetSteadyModeOn(false);
		}
		else if(go == this.SmoothMoveOnBtn)
		{
			this.mSmoothMoveOn = true;
			State.SetSmoothMoveOn(true);
		}
		else if(go == this.SmoothMoveOffBtn)
		{
			this.mSmoothMoveOn = false;
			State.SetSmoothMoveOn(false);
		}
		else if(go == this.LeftRevertOnBtn)
		{
			this.mLeftRevert = true;
			State.SetHorizontalJoyStickRevert(true);
		}
		else if(go == this.LeftRevertOffBtn)
		{
			this.mLeftRevert = false;
			State.SetHorizontalJoyStickRevert(false);
		}
		else if(go == this.RightRevertOnBtn)
		{
			this.mRightRevert = true;
			State.SetVerticalJoyStickRevert(true);
		}
		else if(go == this.RightRevertOffBtn)
		{
			this.mRightRevert = false;
			State.SetVerticalJoyStickRevert(false);
		}
		else if(Tips.Contains(go))
		{
			// Turns the clicked tip's list position into a key; for example, the third entry
			// (index 2) gives "LOC_CONTROL_TIPS_3". If an object appears twice in Tips, IndexOf
			// returns its first position, so it always opens that tip.
			string TipID = "LOC_CONTROL_TIPS_" + (Tips.IndexOf(go)+1);
			OptionUIScript.mInstance.SetTip(TipID);
		}
		// Runs after every click, even when no branch matched, so each click plays the sound and
		// redraws all sprites.
		UpdateSprite();
	}
	
}
