/*
 * Drives a popup of ad and offer buttons. Start subscribes every button to one click handler, and
 * asks the shared ads script to show its ads when an instance exists. The handler tells buttons
 * apart by comparing the clicked object with each field. The close button plays the cancel sound
 * and destroys the popup. Every other button plays the confirm sound and opens its matching
 * provider screen through the Android plugin.
 */
using UnityEngine;

public class AdsUIScript : MonoBehaviour
{
    public GameObject TapjoyButton;
    public GameObject SponsorPayButton;
    public GameObject NativeXButton;
    public GameObject FlurryButton;
    public GameObject AdcolonyButton;
    public GameObject CloseButton;

    void Start()
    {
        UIEventListener.Get(TapjoyButton).onClick += OnButtonClick;
        UIEventListener.Get(SponsorPayButton).onClick += OnButtonClick;
        UIEventListener.Get(NativeXButton).onClick += OnButtonClick;
        UIEventListener.Get(FlurryButton).onClick += OnButtonClick;
        UIEventListener.Get(AdcolonyButton).onClick += OnButtonClick;
        UIEventListener.Get(CloseButton).onClick += OnButtonClick;

        if (AdsScript.mInstance != null)
            AdsScript.mInstance.ShowAds();
    }

    public void OnButtonClick(GameObject go)
    {
        if (go == CloseButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            // Returns right after destroying, so no confirm sound or provider call follows.
            Destroy(gameObject);
            return;
        }
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
        if (go == TapjoyButton)
            AndroidPluginScript.CallTapjoyOfferWall();
        else if (go == SponsorPayButton)
            AndroidPluginScript.CallSponsorPayOfferWall();
        else if (go == NativeXButton)
            AndroidPluginScript.CallNativeXAds();
        else if (go == FlurryButton)
            AndroidPluginScript.CallFlurryAds();
        else if (go == AdcolonyButton)
            AndroidPluginScript.CallAdcolonyRewardVideo();
    }
}
