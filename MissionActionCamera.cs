/*
 * Switches to a scripted scene camera, shakes the player camera, or both, when the action starts.
 * LoadConfig reads the flags and, only when vibration is enabled, a CameraVibrateConfig from
 * columns 6 to 13. LevelStart finds the camera object named by prefix and id among tagged objects
 * and passes it the total time and the animation flag. StartAction then starts that camera script
 * and the vibration independently.
 */
using UnityEngine;
public class MissionActionCamera : MissionAction
{
    public MissionActionCamera()
    {
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for (int row = 0; row < dataTable.Count; ++row)
        {
            int id = dataTable.GetInt(row, 0);
            if (id == ID)
            {
                mIsChangeCamera = dataTable.GetBoolean(row, 1);
                mAlterCameraId = dataTable.GetInt(row, 2);
                mHasAnimation = dataTable.GetBoolean(row, 3);
                mTotalTime = dataTable.GetFloat(row, 4);
                mIsViberate = dataTable.GetBoolean(row, 5);
                // Columns 6 to 13 are read only when column 5 enables vibration; otherwise mConfig
                // stays null, and StartAction never passes it on.
                if (mIsViberate)
                {
                    mConfig = new CameraVibrateConfig();
                    mConfig.TotalTime = dataTable.GetFloat(row, 6);
                    mConfig.OutRatio = dataTable.GetFloat(row, 7);
                    string typeString = dataTable.GetString(row, 8);
                    // Defaults to NORMAL, so an unknown type name, which is only logged, still
                    // yields a usable config.
                    mConfig.Type = CameraVibrateType.NORMAL;
                    if(System.Enum.IsDefined(typeof(CameraVibrateType), typeString))
                    {
                        mConfig.Type = (CameraVibrateType)System.Enum.Parse(typeof(CameraVibrateType), typeString, true);
                    }
                    else
                    {
                        Debug.LogError("[INVALID CAMERA VIBRATE TYPE] typeString = " + typeString);
                    }
                    float x = dataTable.GetFloat(row, 9);
                    float y = dataTable.GetFloat(row, 10);
                    float z = dataTable.GetFloat(row, 11);
                    // Columns 9 to 11 form the target offset as x, y and z.
                    mConfig.TargetOffset = new Vector3(x, y, z);
                    mConfig.ChangeOffsetTime = dataTable.GetFloat(row, 12);
                    mConfig.ChangeOffsetFactor = dataTable.GetFloat(row, 13);
                }
                
                break;
            }
        }
    }

    public override void LevelStart()
    {
        // The camera lookup runs only for camera-switching actions; vibration needs no scene
        // object.
        if(mIsChangeCamera)
        {
            string name = MissionNamePrefix.ACTION_CAMERA + mAlterCameraId.ToString();
            Debug.Log("cameraName = " + name);
            bool bFound = false;
            GameObject[] cameraObjects = GameObject.FindGameObjectsWithTag(TagName.MISSION_ACTION_CAMERA);
            foreach (GameObject c in cameraObjects)
            {
                Debug.Log("c.name = " + c.name);
                
                if (name == c.name)
                {
                    bFound = true;
                    mCameraScript = c.GetComponent<MissionActionCameraScript>();
                    break;
                }
            }

            if (!bFound)
            {
                Debug.LogError("[NO CAMERA FOUND MISSION_ACTION_CAMERA] ActionID = " + ID + ", mAlterCameraId = " + mAlterCameraId);
            }
            else
            {
                if (null == mCameraScript)
                {
                    Debug.LogError("[NO COMPONENT MissionActionCameraScript] ActionID = " + ID + ", mAlterCameraId = " + mAlterCameraId);
                }
                else
                {
                    // Timing and animation settings are pushed to the scene script here at level
                    // start, before any trigger.
                    mCameraScript.TotalTime = mTotalTime;
                    mCameraScript.HasAnimation = mHasAnimation;
                }
            }
        }
    }
    
    public override void StartAction()
    {
        Debug.Log("MissionActionCamera.StartAction");
        // A missing camera or component, already logged at level start, silently skips the switch
        // while vibration still runs.
        if(mIsChangeCamera && null != mCameraScript)
        {
            mCameraScript.StartAction();
        }
        if(mIsViberate)
        {
            GameApp.GetInstance().GetGameWorld().GetLocalPlayer().CameraVibrateController.Vibrate(mConfig);
        }
    }

    private bool mIsChangeCamera;
    private int mAlterCameraId;
    private bool mHasAnimation;
    private float mTotalTime;
    private bool mIsViberate;
    private CameraVibrateConfig mConfig;
    private MissionActionCameraScript mCameraScript;

}
