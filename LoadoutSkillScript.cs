/*
 * Controls how one loadout skill slot looks. The Frame's active state is the selection flag and
 * the Locker's active state is the lock flag, so IsSelected and IsLocked read back what the
 * setters wrote. SetSkill stores the skill and shows either its icon or the id label.
 */
using UnityEngine;

public enum ELoadoutSkillIconType
{

    ELoadoutSkillIconType_Undefined= -1,

    ELoadoutSkillIconType_Iconic,

    ELoadoutSkillIconType_Radiant,

    ELoadoutSkillIconType_Abysmal,
}

public class LoadoutSkillScript : MonoBehaviour 
{

    public UISprite Background;

    public UISprite Frame;

    public UISprite Icon;

    public UISprite Locker;

    public UILabel LabelId;

    
    public UISprite EquipedFrame;

    public PvpSkill Skill;

    public ELoadoutSkillIconType IconType;

    void Start() 
    {
		
	}
	
    /// <summary>
    /// Selection is kept only in the Frame's active state, not in a field.
    /// </summary>
    public void SetSelected()
    {

        if(this.Frame != null)
        {
            this.Frame.gameObject.SetActive(true);
        }
    }

    public void SetUnselected()
    {

        if(this.Frame != null)
        {
            this.Frame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reports false whenever Frame is unassigned, even after SetSelected was called.
    /// </summary>
    public bool IsSelected()
    {
        if(this.Frame != null &&
                this.Frame.gameObject.activeSelf == true)
        {
            return true;
        }

        return false;
    }

    public bool IsLocked()
    {
        if(this.Locker != null && this.Locker.gameObject.activeSelf == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the Locker and dims the background, icon and id label to half opacity; SetUnlocked
    /// reverses exactly these four changes.
    /// </summary>
    public void SetLocked()
    {

        if(this.Locker != null)
        {
            this.Locker.gameObject.SetActive(true);
        }

        if(this.Background != null)
        {
            this.Background.alpha = 0.5f;
        }

        if(this.Icon != null)
        {
            this.Icon.alpha = 0.5f;
        }

        if(this.LabelId != null)
        {
            this.LabelId.alpha = 0.5f;
        }
    }

    public void SetUnlocked()
    {

        if(this.Locker != null)
        {
            this.Locker.gameObject.SetActive(false);
        }

        if(this.Background != null)
        {
            this.Background.alpha = 1f;
        }

        if(this.Icon != null)
        {
            this.Icon.alpha = 1f;
        }

        if(this.LabelId != null)
        {
            this.LabelId.alpha = 1f;
        }
    }

    /// <summary>
    /// A null skill or one whose id is 0 counts as none: the icon is hidden and the id label shown
    /// in its place; otherwise the icon sprite is set from GetIconName and the label hidden.
    /// </summary>
    public void SetSkill(PvpSkill skill)
    {
        
        this.Skill = skill;

        if(skill == null || skill.GetId() == 0)
        {

            if(this.Icon != null)
            {
                this.Icon.gameObject.SetActive(false);
            }

            if(this.LabelId != null)
            {
                this.LabelId.gameObject.SetActive(true);
            }
        }
        else
        {
            if(this.Icon != null)
            {
                this.Icon.gameObject.SetActive(true);

                if(skill != null)
                {
                    this.Icon.spriteName = skill.GetIconName();
                }
            }

            if(this.LabelId != null)
            {
                this.LabelId.gameObject.SetActive(false);
            }
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks only for null, so a skill with id 0 is not empty here even though SetSkill displayed
    /// the slot as empty.
    /// </summary>
    public bool isEmpty()
    {
        if(this.Skill == null)
        {
            return true;
        }

        return false;
    }
}
