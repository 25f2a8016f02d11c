/*
 * Shows the four armor pieces of the current armor set as sprites named "suits_" plus each piece's
 * element, and swaps them for a single bonus sprite when all four pieces share one nonzero suit
 * id. Awake and RefreshFromEquiped copy the equipped set into the local element and suit-id
 * arrays. Refresh overwrites one slot to preview a piece. A detail panel shows the localized name
 * and description, either of the equipped set or of the previewed combination. The panel opens on
 * a click or automatically when an armor category is selected, until the first click turns the
 * automatic behaviour off.
 */
using UnityEngine;

public class SuitStateScript : MonoBehaviour {
    /// <summary>
    /// Indexed by body slot like the arrays below, so it needs at least four entries, and
    /// SetHighlight expects a TweenColor on each one.
    /// </summary>
    public UISprite[] Suits;

    public UISprite Highlight;

    public UISprite suitBonus;

    public UISprite bk;
    public GameObject m_Detial_Object;

    public UILabel m_SuitName;
    public UILabel m_SuitDescription;
    public UILabel m_SuitAttributes;

    public UISprite realBk;

    ArmorSet mArmorSet;

    /// <summary>
    /// Per-slot element and suit id; after Refresh they can differ from mArmorSet, which is what
    /// RefreshTempInfo displays.
    /// </summary>
    byte[] mSuitElements = new byte[4];
    byte[] mSuitIds = new byte[4];

    /// <summary>
    /// -1 or any value of 4 or more means no slot is highlighted.
    /// </summary>
    int mHighlightIndex = - 1;

    /// <summary>
    /// Cleared by the first OnClick, after which AutoShowDetail and AutoHideDetail do nothing for
    /// the rest of this component's life.
    /// </summary>
    bool isAutoShow = true;
    // Use this for initialization
    void Awake () {
        // Runs while mSuitIds is still all zero, so hasSuitBonus is false here and only the index
        // and tweens are reset.
        SetHighlight(-1);
        mArmorSet = GameApp.GetInstance().GetUserState().mCurrentArmorSet;
        for (int i = 0; i < mSuitElements.Length; i++)
        {
            mSuitElements[i] = mArmorSet.GetElementSets()[i];
            Suits[i].spriteName = "suits_" + mSuitElements[i];
        }

        for (int i = 0; i < mSuitIds.Length; i++)
        {
            mSuitIds[i] = mArmorSet.GetSuitIds()[i];
        }
        RefreshSuitBk();
    }

    public void RefreshFromEquiped()
    {
        mArmorSet = GameApp.GetInstance().GetUserState().mCurrentArmorSet;
       
        // When there is no current set, the previous arrays are kept and only redrawn below.
        if (mArmorSet != null){
            for (int i = 0; i < mSuitElements.Length; i++){
                mSuitElements[i] = mArmorSet.GetElementSets()[i];
                Suits[i].spriteName = "suits_" + mSuitElements[i];
            }

            for (int i = 0; i < mSuitIds.Length; i++){
                mSuitIds[i] = mArmorSet.GetSuitIds()[i];
            }
        }
       
        //change element;
        for (int i = 0; i < mSuitElements.Length; i++){
            Suits[i].spriteName = "suits_" + mSuitElements[i];
        }
        if (m_Detial_Object.activeSelf){
            RefreshInfo();
        }
        RefreshSuitBk();
    }
        
    /// <summary>
    /// bodyType must be 0 to 3; the change is local and only affects the preview.
    /// </summary>
    public void Refresh(int bodyType, byte setElement, byte suitId)
    {
        mSuitElements[bodyType] = setElement;
        mSuitIds[bodyType] = suitId;

        Suits[bodyType].spriteName = "suits_" + mSuitElements[bodyType];

        // RefreshTempInfo ends with RefreshSuitBk, so each branch refreshes the background exactly
        // once.
        if (m_Detial_Object.activeSelf){
            RefreshTempInfo();
        }
        else
            RefreshSuitBk();
    }

    public void SetHighlight(int index)
    {
        if (Highlight == null)
        {
            return;
        }

        // Stops the pulse on every slot first so that at most one slot is animating.
        foreach (var suit in Suits)
        {
            TweenColor tweenColor = suit.GetComponent<TweenColor>();
            tweenColor.Reset();
            tweenColor.enabled = false;
        }

        mHighlightIndex = index;

        if (mHighlightIndex == -1 || mHighlightIndex >= mSuitElements.Length)
        {
            Highlight.gameObject.SetActive(false);
        }
        else
        {
            Highlight.gameObject.SetActive(true);
            Highlight.transform.localPosition = Suits[mHighlightIndex].transform.localPosition;

            TweenColor tweenColor = Suits[mHighlightIndex].GetComponent<TweenColor>();
            tweenColor.Reset();
            tweenColor.enabled = true;
        }

        // In bonus mode the individual slots are hidden, so the highlight is hidden as well even
        // when the index is valid.
        if (hasSuitBonus())
        {
            Highlight.gameObject.SetActive(false);
            return;
        }
    }


    void OnClick(){

        if (m_Detial_Object.activeSelf){
            m_Detial_Object.SetActive(false);
            if (realBk != null)
            {
                realBk.gameObject.SetActive(false);
            }
            RefreshSuitBk();
        }else{
            showDetailWithTween();
            if (realBk != null)
            {
                realBk.gameObject.SetActive(true);
            }
            RefreshTempInfo();
        }
        // Any manual toggle hands control of the panel to the user.
        isAutoShow = false;
    }
    public void AutoShowDetail(CustomizeItemType oldType, CustomizeItemType newType){


        if (isAutoShow) {
            if (isArmor(newType)) {
                if (m_Detial_Object != null) {
                    showDetailWithTween();

                    if (realBk != null) {
                        realBk.gameObject.SetActive(true);
                    }

                    RefreshTempInfo();
                }
            }
            else {
                if (m_Detial_Object != null) {
                    m_Detial_Object.SetActive(false);
                    if (realBk != null) {
                        realBk.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void AutoHideDetail(){
         if (isAutoShow) {
            if (m_Detial_Object != null) {
                m_Detial_Object.SetActive(false);
                if (realBk != null) {
                    realBk.gameObject.SetActive(false);
                }
            }
        }

    }
    public bool isArmor(CustomizeItemType type){
        if (type == CustomizeItemType.Arm ||
            type == CustomizeItemType.Body ||
            type == CustomizeItemType.Foot ||
            type == CustomizeItemType.Head) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the set's own name, while RefreshTempInfo asks mArmorSet for the name matching the
    /// local, possibly previewed, element and id arrays.
    /// </summary>
    void RefreshInfo(){
        if (m_SuitName != null){
            m_SuitName.text = LocalizationManager.GetInstance().GetString(mArmorSet.GetName());
        }

        if (m_SuitDescription != null){
            m_SuitDescription.text = LocalizationManager.GetInstance().GetString(mArmorSet.GetDescription());
        }

        RefreshSuitBk();

    }

    void RefreshTempInfo(){

        if (m_SuitName != null){
            m_SuitName.text = LocalizationManager.GetInstance().GetString(mArmorSet.GetName(mSuitElements, mSuitIds));
        }
        
        if (m_SuitDescription != null){
            m_SuitDescription.text = LocalizationManager.GetInstance().GetString(mArmorSet.GetDescription(mSuitElements, mSuitIds));
        }
        
        RefreshSuitBk();
    }

    public void RefreshSuitBk(){
        bool bHasBonus = hasSuitBonus();

        bk.gameObject.SetActive(!bHasBonus);
        for (int i = 0; i < Suits.Length; i++) {
            Suits[i].gameObject.SetActive(!bHasBonus);
        }
        suitBonus.gameObject.SetActive(bHasBonus);


        if (Highlight != null)
        {
            Highlight.gameObject.SetActive(!bHasBonus);
            // Hides the highlight again when no slot is selected, even if there is no bonus.
            if (mHighlightIndex == -1 || mHighlightIndex >= mSuitElements.Length)
            {
                Highlight.gameObject.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// For example ids {3,3,3,3} give true, while {3,3,0,3} and {0,0,0,0} give false; id 0 means no
    /// suit.
    /// </summary>
    public bool hasSuitBonus(){
        byte suitId = mSuitIds[0];

        if (suitId == 0){
            return false;
        }
        for (int i = 0; i < mSuitIds.Length; i++)
        {
            if (suitId != mSuitIds[i])
            {
                return false;
            }
        }
        return true;
    }


    public void showDetailWithTween(){
        bool hasShowed = m_Detial_Object.activeSelf;
        m_Detial_Object.SetActive(true);
        // Tweens replay from the start only when the panel was hidden, so reopening an already
        // open panel doesn't restart the animation.
        if (!hasShowed ){
            TweenScale scale= m_Detial_Object.gameObject.GetComponent<TweenScale>();
            scale.Reset();
            scale.PlayForward();
            TweenPosition position = m_Detial_Object.gameObject.GetComponent<TweenPosition>();
            position.Reset();
            position.PlayForward();
        }
    }
}
