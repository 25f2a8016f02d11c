/*
 * Edits the graphics settings in the user state. The quality slider has four steps, with step k
 * standing for capability value k. A slider change sets the capability and turns bloom and colour
 * correction on for High and off otherwise. The toggle buttons work only at Mid or higher, and
 * UpdateSprite redraws the on/off sprites from the stored state.
 */
using UnityEngine;

public class VideoPageScript : MonoBehaviour
{
    public GameObject BloomOnBtn;
    public GameObject BloomOffBtn;
    public GameObject ColorCorrectionOnBtn;
    public GameObject ColorCorrectionOffBtn;

    public UISlider m_GraphicsQuality;

    public GameObject BloomOnSprite;
    public GameObject BloomOffSprite;
    public GameObject ColorCorrectionOnSprite;
    public GameObject ColorCorrectionOffSprite;
    UserState State;

    bool BloomOn;
    bool ColorCorrectionOn;
    /// <summary>
    /// The distance between slider steps: four steps give the values 0, 1/3, 2/3 and 1.
    /// </summary>
    float interval = 1.0f / 3.0f;
    // Use this for initialization
    void Start()
    {
        State = GameApp.GetInstance().GetUserState();
        m_GraphicsQuality.numberOfSteps = 4;
        // Capability k starts the slider at k/3; for example, 2 gives about 0.667.
        m_GraphicsQuality.value = (int)State.mGraphicQuality.mCapbility * interval;
        EventDelegate.Add(m_GraphicsQuality.onChange, OnChange);
        UIEventListener.Get(BloomOnBtn).onClick += OnClick;
        UIEventListener.Get(BloomOffBtn).onClick += OnClick;
        UIEventListener.Get(ColorCorrectionOnBtn).onClick += OnClick;
        UIEventListener.Get(ColorCorrectionOffBtn).onClick += OnClick;
        UpdateSprite();
    }

    void UpdateSprite()
    {
        BloomOn = State.mGraphicQuality.mSwitchBloom;
        ColorCorrectionOn = State.mGraphicQuality.mSwitchColorCorrection;
        // Plays the OK sound on every redraw, including the one from Start.
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
        if (BloomOn)
        {
            BloomOnSprite.SetActive(true);
            BloomOffSprite.SetActive(false);
        }
        else
        {
            BloomOnSprite.SetActive(false);
            BloomOffSprite.SetActive(true);
        }

        if (ColorCorrectionOn)
        {
            ColorCorrectionOnSprite.SetActive(true);
            ColorCorrectionOffSprite.SetActive(false);
        }
        else
        {
            ColorCorrectionOffSprite.SetActive(true);
            ColorCorrectionOnSprite.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnChange()
    {
        DeviceCaps.Capbility temp = DeviceCaps.Capbility.High;
        // The slider value of the High step plus a small margin; higher values are not accepted.
        float threshold = (int)temp * interval + 0.0001f;

        if (m_GraphicsQuality.value <= threshold)
        {
            // The 0.001 offset keeps float error from truncating a step down: 0.6667 gives
            // (0.6667+0.001)*3 = 2.003, so step 2, where 0.6666 alone would give 1.9998 and step
            // 1.
            State.mGraphicQuality.SetCapbility((DeviceCaps.Capbility)((int)((m_GraphicsQuality.value + 0.001f) / interval)));

            // Choosing a level overrides any manual bloom or colour correction choice.
            if (State.mGraphicQuality.mCapbility == DeviceCaps.Capbility.High)
            {
                State.mGraphicQuality.mSwitchBloom = true;
                State.mGraphicQuality.mSwitchColorCorrection = true;
            }
            else
            {
                State.mGraphicQuality.mSwitchBloom = false;
                State.mGraphicQuality.mSwitchColorCorrection = false;
            }
			
			if (DeviceCaps.Capbility.VeryLow == State.mGraphicQuality.mCapbility)
			{
				UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("TIPS_UPDATE11_3"));
			}

            UpdateSprite();
        }
        else
        {
            // A slider pushed past High snaps back to High's step, and the stored capability is
            // left unchanged.
            m_GraphicsQuality.value = threshold;
        }
        Debug.Log("State.mGraphicQuality.mCapbility = " + State.mGraphicQuality.mCapbility);
        Debug.Log("m_GraphicsQuality.value = " + m_GraphicsQuality.value);
    }

    void OnClick(GameObject go)
    {
        // Below Mid the toggle buttons do nothing, not even play a sound.
        if ((int)State.mGraphicQuality.mCapbility >= (int)DeviceCaps.Capbility.Mid)
        {
            if (go == BloomOnBtn)
            {
                BloomOn = true;
                State.mGraphicQuality.mSwitchBloom = true;
            }
            else if (go == BloomOffBtn)
            {
                BloomOn = false;
                State.mGraphicQuality.mSwitchBloom = false;
            }
            else if (go == ColorCorrectionOnBtn)
            {
                ColorCorrectionOn = true;
                State.mGraphicQuality.mSwitchColorCorrection = true;
            }
            else if (go == ColorCorrectionOffBtn)
            {
                ColorCorrectionOn = false;
                State.mGraphicQuality.mSwitchColorCorrection = false;
            }
            // UpdateSprite re-reads the flags from the state, so the state fields, not the local
            // copies, decide the sprites.
            UpdateSprite();
        }
    }
}
