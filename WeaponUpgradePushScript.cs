/*
 * Builds and runs the weapon upgrade offer. For a given weapon it creates one
 * WeaponUpgradePlanScript card and one indicator bar per upgrade step that still fits below the
 * max level, each step with its own discount. Cards sit in a draggable panel. When centring
 * finishes, DragFinished highlights the matching bar and shows or hides the arrow buttons, which
 * scroll the panel. Exit asks for confirmation, and each close path shown here ends in Close,
 * whose destruction clears the pending weapon upgrade ID in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponUpgradePushScript : MonoBehaviour, UIMsgListener
{
    public GameObject ExitButton;

    public UIDraggablePanel PlanPanel;
    public UIGrid PlanGrid;
    public GameObject PlanTemplate;
    public UIGrid BarGrid;
    public GameObject BarTemplate;
    public UISprite LeftArrow;
    public UISprite RightArrow;
    public UICenterOnChild CenterOnChild;

    Weapon mTargetWeapon;
    List<WeaponUpgradePlanScript> mPlanList = new List<WeaponUpgradePlanScript>();
    WeaponUpgradePlanScript mSelectedPlan;

    void Awake()
    {
        UIEventListener.Get(ExitButton).onClick += OnButtonClick;
        UIEventListener.Get(LeftArrow.gameObject).onClick += OnButtonClick;
        UIEventListener.Get(RightArrow.gameObject).onClick += OnButtonClick;

        // DragFinished runs whenever CenterOnChild reports it has finished centring, and that is
        // where the selection is updated.
        CenterOnChild.onFinished = DragFinished;

        // The arrows stay hidden until a centred card sets them from its index.
        LeftArrow.gameObject.SetActive(false);
        RightArrow.gameObject.SetActive(false);

        mSelectedPlan = null;
    }

    /// <summary>
    /// 使用時必須呼叫
    /// </summary>
    public void Init(Weapon targetWeapon)
    {
        mTargetWeapon = targetWeapon;
        if (mTargetWeapon != null)
        {
            // Counts the upgrade steps that fit. Max level 30 and level 22 leave 8, so with steps
            // {5,10,15} only the first fits.
            int maxLevelUpgrade = Global.MAX_LEVEL_WEAPONW - mTargetWeapon.Level;
            int upgradeCount = 0;
            //檢查加量是否可出現
            for (int i = 0; i < Global.WEAPON_UPGRADE_PUSH_UP_LEVELS.Count; i++)
            {
                if (maxLevelUpgrade >= Global.WEAPON_UPGRADE_PUSH_UP_LEVELS[i])
                {
                    upgradeCount++;
                }
            }

            //有加量方案可選
            if (upgradeCount > 0)
            {
                // Plans are built for indices 0 to upgradeCount-1. These match the counted steps
                // only when WEAPON_UPGRADE_PUSH_UP_LEVELS is in ascending order, and
                // WEAPON_UPGRADE_PUSH_OFF must hold an entry for each index.
                for (int i = 0; i < upgradeCount; i++)
                {
                    GameObject planGo = Instantiate(PlanTemplate) as GameObject;
                    planGo.name = "Plan0" + i;
                    // The local transform is reset after parenting so the grid alone decides
                    // placement.
                    planGo.transform.parent = PlanGrid.transform;
                    planGo.transform.localPosition = Vector3.zero;
                    planGo.transform.localRotation = Quaternion.identity;
                    planGo.transform.localScale = Vector3.one;
                    GameObject barGo = Instantiate(BarTemplate) as GameObject;
                    barGo.name = "Bar0" + i;
                    barGo.transform.parent = BarGrid.transform;
                    barGo.transform.localPosition = Vector3.zero;
                    barGo.transform.localRotation = Quaternion.identity;
                    barGo.transform.localScale = Vector3.one;
                    WeaponUpgradePlanScript planScript = planGo.GetComponent<WeaponUpgradePlanScript>();
                    planScript.Init(mTargetWeapon, mTargetWeapon.Level, mTargetWeapon.Level + Global.WEAPON_UPGRADE_PUSH_UP_LEVELS[i], Global.WEAPON_UPGRADE_PUSH_OFF[i], this);
                    // The bar is attached after Init, and DragFinished later recolours it through
                    // this field.
                    planScript.Bar = barGo.GetComponent<UISprite>();
                    mPlanList.Add(planScript);
                }

                PlanGrid.Reposition();
                BarGrid.Reposition();

                //重新計算bar的位置讓他可以置中
                Vector3 barPosition = BarGrid.transform.localPosition;
                // The width runs from the first bar to the far edge of the last one. With
                // cellWidth 40 and three bars of width 20 it is 100, so the grid moves to x = -50.
                float barTotalWidth = BarGrid.cellWidth * (mPlanList.Count - 1) + mPlanList[mPlanList.Count-1].Bar.width;
                BarGrid.transform.localPosition = new Vector3(-barTotalWidth / 2.0f, barPosition.y, barPosition.z);

                CenterOnChild.Recenter();
            }
            else
            {
                // No step fits, so the offer closes itself at once.
                Close();
            }
        }
        else
        {
            Close();
        }
    }

    void DragFinished()
    {
        // Only a centred plan card changes the selection; any other centred object leaves it as it
        // was.
        if (CenterOnChild.centeredObject != null)
        {
            WeaponUpgradePlanScript centeredScript = CenterOnChild.centeredObject.GetComponent<WeaponUpgradePlanScript>();
            if (centeredScript != null)
            {
                if (mSelectedPlan != null)
                {
                    mSelectedPlan.Bar.spriteName = "move_n";
                }
                mSelectedPlan = centeredScript;
                mSelectedPlan.Bar.spriteName = "move_u";

                // The left arrow shows unless the first card is selected, and the right arrow
                // unless the last is; with a single plan both stay hidden.
                int index = mPlanList.IndexOf(mSelectedPlan);
                if (index > 0)
                {
                    LeftArrow.gameObject.SetActive(true);
                }
                else
                {
                    LeftArrow.gameObject.SetActive(false);
                }
                if (index < mPlanList.Count-1)
                {
                    RightArrow.gameObject.SetActive(true);
                }
                else
                {
                    RightArrow.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnButtonClick(GameObject go)
    {
        if (go == ExitButton)
        {
            UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PROMO_DESC_12"), (byte)UIMsg.UIMsgButtonGroup.OK,
                            (byte)WeaponUpgradePushTouchEventType.WEAPON_UPGRADE_PUSH_TOUCH_EVENT_TYPE_CLOSE);
        }
        else if (go == LeftArrow.gameObject)
        {
            // Left scrolls by a negative amount and right by the same positive amount.
            PlanPanel.Scroll(-2.8f);
        }
        else if (go == RightArrow.gameObject)
        {
            PlanPanel.Scroll(2.8f);
        }
    }

    //MsgBox點擊
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // Only OK closes the offer; Cancel leaves it open.
        if (whichMsg.EventId == (long)WeaponUpgradePushTouchEventType.WEAPON_UPGRADE_PUSH_TOUCH_EVENT_TYPE_CLOSE)
        {
            UIMsgBox.instance.CloseMessage();

            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                Close();
            }
            else if (buttonId == UIMsg.UIMsgButton.Cancel)
            {
            }
        }
        else if (whichMsg.EventId == (long)MsgboxType.NOT_ENOUGH_MITHRIL)
        {
            UIMsgBox.instance.CloseMessage();

            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
            }
        }
    }

    public void Close()
    {
        // Destroyed immediately, so OnDestroy runs within this call.
        DestroyImmediate(gameObject);
    }

    void OnDestroy()
    {
        // Runs on any destruction, including the one a plan purchase triggers through Close, so
        // the upgrade ID is cleared once the offer is gone.
        GameApp.GetInstance().GetUserState().ClearWeaponUpgradeID();
    }
}
