/*
 * Shows a protected item's Hp as the fill amount of a filled sprite, starting full on Awake and
 * then set through SetHpFillAmount.
 */
using UnityEngine;

public class ProtectedItemHpScript : MonoBehaviour
{
    /*
     * 在UI_Widget做一個血條，Sprite類別設為Filled然後丟進m_CurrentHp
     * 這樣做的目的是在畫面上直觀顯示進度
    **********************/
    public UISprite m_CurrentHp;

    // Use this for initialization
    void Awake()
    {
        this.m_CurrentHp.fillAmount = 1.0f;
    }

    public void SetHpFillAmount(float amount)
    {
        m_CurrentHp.fillAmount = amount;
    }
}
