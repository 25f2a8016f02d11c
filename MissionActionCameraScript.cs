/*
 * Plays a cutscene by switching on a separate camera object and running a named animation on it,
 * then hands control back. StartAction shows the camera, starts the clip, hides the HUD and marks
 * the local player as in a cutscene. Update then polls each frame. Once the clip has reached its
 * length, or TotalTime seconds have passed when HasAnimation is false, it undoes all of that.
 * Start hides the camera object so it stays off until StartAction runs.
 */
using UnityEngine;

public class MissionActionCameraScript : MonoBehaviour
{
    /*
     * 物件移動去編輯器手動設定即可，只需要設計好動畫
    **********************/
    public GameObject mCameraObject;
    public string AnimationName;
    public bool HasAnimation;
    public float TotalTime;

    private bool mIsActive;
    private float mStartTime;
    private Animation mAnimation;

    // Use this for initialization
    void Start()
    {
        this.mIsActive = false;
        this.mCameraObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.mIsActive)
        {
            if (this.HasAnimation)
            {
                if (this.mAnimation[this.AnimationName].time >= this.mAnimation[this.AnimationName].clip.length)
                {
                    this.mIsActive = false;
                    this.mCameraObject.SetActive(false);
                    Camera.main.enabled = true;
                    HUDBase.instance.Show();
                    GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InCutscene = false;
                }
            }
            else
            {
                if (Time.time - this.mStartTime > this.TotalTime)
                {
                    this.mIsActive = false;
                    this.mCameraObject.SetActive(false);
                    Camera.main.enabled = true;
                    HUDBase.instance.Show();
                    GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InCutscene = false;
                }
            }
        }
    }

    /// <summary>
    /// AnimationName must name a clip on the camera object's Animation even when HasAnimation is
    /// false, because it is indexed and played here in every case.
    /// </summary>
    public void StartAction()
    {
        this.mIsActive = true;
        this.mCameraObject.SetActive(true);
        this.mAnimation = this.mCameraObject.animation;
        // ClampForever holds the last frame instead of stopping the state, which lets Update see
        // the state's time reach the clip length.
        this.mAnimation[this.AnimationName].wrapMode = WrapMode.ClampForever;
        this.mAnimation.Play(AnimationName);
        this.mStartTime = Time.time;
        HUDBase.instance.Hide();
        GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InCutscene = true;
    }
}
