/*
 * Clicking Tip1 shows the first video tip in the options panel's tip overlay, so the options panel
 * must exist.
 */
using UnityEngine;

public class VidioPageScript : MonoBehaviour
{

    public GameObject Tip1;

    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(Tip1).onClick += OnClick;

    }

    public void OnClick(GameObject go)
    {
        if (go == Tip1)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            OptionUIScript.mInstance.SetTip("LOC_VIDEO_TIPS_1");
        }

    }


}
