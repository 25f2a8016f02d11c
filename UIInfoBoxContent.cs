/*
 * Fills an info box's two labels and shows one icon. The icon name goes to the weapon icon when
 * that icon's atlas has a sprite of that name; otherwise it goes to the other icon, and the unused
 * icon is hidden. The component removes itself at wake when no UIInfoBox is linked.
 */
using UnityEngine;

public class UIInfoBoxContent : MonoBehaviour
{
	// 準位內容
	public UIInfoBox mUIInfoBox;

	// 解釋文字
	public UILabel mUILabel1;
	
	// 可裝備武器
	public UILabel mUILabel2;


    public UISprite mWeaponIcon;
    public UISprite mOtherIcon;

    void Awake()
    {
        if (mUIInfoBox == null)
        {
            Destroy(this);
        }
    }

	public void SetInfo(string label1Text, string label2Text)
	{
        SetInfo(label1Text, label2Text,string.Empty);
	}

    public void SetInfo(string label1Text, string label2Text, string iconString)
    {
        mUILabel1.text = label1Text;
        mUILabel2.text = label2Text;
        // With no weapon icon assigned, only the labels change.
        if (mWeaponIcon != null)
        {
            if (mWeaponIcon.atlas.GetSprite(iconString) != null)
            {
                if(mOtherIcon != null)
                    mOtherIcon.gameObject.SetActive(false);
                mWeaponIcon.gameObject.SetActive(true);
                mWeaponIcon.spriteName = iconString;
            }
            else
            {
                // When the name is not in the weapon atlas and there is no other icon, both icons
                // keep their current state.
                if (mOtherIcon != null)
                {
                    mWeaponIcon.gameObject.SetActive(false);
                    mOtherIcon.gameObject.SetActive(true);
                    mOtherIcon.spriteName = iconString;
                }
            }
        }
    }
}
