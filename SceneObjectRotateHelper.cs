/*
 * Serializable holders let the Inspector list scene objects by name with rotation speeds, swing
 * angles and stay times, or float targets, speeds and stay times. The component also holds name
 * lists for TransparentObjectNames and NoStaticBatchNames. It stores only data and has no methods.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RotationParam
{
    public string ObjectName;
    public Vector3 RotateSpeed;
}

[System.Serializable]
public class SwingParam
{
    public string ObjectName;
    public Vector3 RotateSpeed;
    public float MaxAngle;
    public float MaxStayTime;
}

[System.Serializable]
public class FloatParam
{
    public string ObjectName;
    public Vector3 TargetPosition;
    public float StartSpeed;
    public float StayTime;
}


public class SceneObjectRotateHelper : MonoBehaviour 
{
    /// <summary>
    /// 用于场景对象旋转的参数
    /// </summary>
    public List<RotationParam> RotationParams;

    /// <summary>
    /// 用于场景对象摆动的参数
    /// </summary>
    public List<SwingParam> SwingParams;

    /// <summary>
    /// 用于场景对象漂浮的参数
    /// </summary>
    public List<FloatParam> FloatParams;

    /// <summary>
    /// 在场景中需要透明效果的物体名称记录列表
    /// </summary>
    public List<string> TransparentObjectNames;

    public List<string> NoStaticBatchNames;
}
