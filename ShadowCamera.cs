/*
 * Keeps a singleton camera hovering over the local player for shadow rendering. Awake removes the
 * whole object on low quality and otherwise widens the culling mask and loads the replacement
 * shader. Start and every Update reposition the camera through FollowLocalPlayer. OnPreRender
 * clears the target and swaps every shader for the RenderShadow one, keyed by RenderType.
 * GetInstance returns null before Awake, after destruction, or when quality is low.
 */
using UnityEngine;

public class ShadowCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 direction = new Vector3(1, 1, 0);
    public float distance = 5.0f;

    static ShadowCamera sInstance = null;
    Transform localPlayerTransform = null;
    Shader renderShader = null;

    /// <summary>
    /// Returns the largest power of two from 8 to 512 that fits the smaller screen side, or 1024
    /// when that side reaches 1024. For example, 1280x720 gives 720, which yields 512. Sides below
    /// 8 return 1, because the loop stops before index 0.
    /// </summary>
    private int GetRTSize()
    {
        int size = Mathf.Min(Screen.width, Screen.height);
        int[] valids = { 1 << 2, 1 << 3, 1 << 4, 1 << 5, 1 << 6, 1 << 7, 1 << 8, 1 << 9, 1 << 10 };
        if (size >= 1024)
        {
            return 1024;
        }
        for (int i = valids.Length - 1; i > 0; --i)
        {
            if (size >= valids[i])
            {
                return valids[i];
            }
        }
        return 1;
    }

    void Awake()
    {
        // Destroying the game object here means sInstance is never set, so GetInstance stays null.
        if( GameApp.GetInstance().GetUserState().IsLowQuality() )
        {
            Destroy(this.gameObject);
            return;
        }
        // Adds the vehicle and boss body layers to whatever layers the camera already culls.
        this.camera.cullingMask |= 1 << (PhysicsLayer.VEHICLE) | 1 << (PhysicsLayer.BOSS_BODY);
        renderShader = Shader.Find("Custom/RenderShadow");

        if (GraphicsConfig.IsBossLevel())
        {
            // Boss levels triple the offset, for example the default 5 becomes 15.
            distance *= 3f;
        }
        sInstance = this;
    }

    /// <summary>
    /// This parameterless instance method only clears the singleton; it is unrelated to
    /// Object.Destroy used in Awake.
    /// </summary>
    void Destroy()
    {
        sInstance = null;
    }

    void OnDestroy()
    {
        Destroy();
    }

    public static ShadowCamera GetInstance()
    {
        return sInstance;
    }

    void Start()
    {
        if (GameApp.GetInstance().GetGameWorld() != null) {
            LocalPlayer lp = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (lp != null) {
                localPlayerTransform = lp.GetTransform();
            }
        }
        FollowLocalPlayer();
    }

    public void OnPreRender()
    {
        //Manually clear the camera target and set a shadow-depth shader
        GL.Clear(false, true, Color.black, 1.0f);
        // The clear above passes false for depth, so only color is reset to black; the replacement
        // applies per shader RenderType tag.
        Camera.current.SetReplacementShader(renderShader, "RenderType");
    }

    void Update()
    {
        FollowLocalPlayer();
    }

    void FollowLocalPlayer()
    {
        // The inspector target is used only while no player transform is known, and a found player
        // always takes precedence. With the default direction (1,1,0) and distance 5, the camera
        // sits 5 units up and 5 along x from the player. While no transform is known, the player
        // lookup is retried each frame.
        if (null != target && null == localPlayerTransform)
        {
            localPlayerTransform = target;
        }
        if (null != localPlayerTransform)
        {
            this.transform.position = localPlayerTransform.position + direction * distance;
            this.transform.LookAt(localPlayerTransform.position);
        }
        else if (GameApp.GetInstance().GetGameWorld() != null)
        {
            LocalPlayer lp = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (lp != null)
            {
                localPlayerTransform = lp.GetTransform();
            }
        }
    }
}
