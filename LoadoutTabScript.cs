/*
 * Shows one loadout tab as selected or not by toggling its Frame and switching the background and
 * both labels between full and half opacity.
 */
using UnityEngine;

public class LoadoutTabScript : MonoBehaviour 
{
    public UISprite Background;

    public UISprite Frame;

    public UILabel LabelMode;

    public UILabel LabelNumber;
	// Use this for initialization
	void Start () 
    {
		
	}

    /// <summary>
    /// There are no null checks here, so all four referenced widgets must be assigned.
    /// </summary>
    public void OnSelected()
    {


        this.Background.alpha = 1f;
        this.LabelMode.alpha = 1f;
        this.LabelNumber.alpha = 1f;

        this.Frame.gameObject.SetActive(true);

    }

    public void OnDeselected()
    {

        this.Background.alpha = 0.5f;
        this.LabelMode.alpha = 0.5f;
        this.LabelNumber.alpha = 0.5f;

        this.Frame.gameObject.SetActive(false);
    
    }
}
