/*
 * Static tuning tables shared by the boss states. Array tables are read by boss index, as idle
 * does with BossMoveSpeed[player.BossIndex].
 */
using UnityEngine;

public class PlayerBossParameter
{
    public PlayerBossParameter() {}

    // 镜头和人物的距离。
    public static float CameraDistance = 2.4f;

    public static Vector3[] CameraPivotPosition = new Vector3[]
    {
        new Vector3(0, 7.6f, -2.9f),
        new Vector3(0, 7.6f, -2.9f),
        new Vector3(0, 11.5f, -3.5f),
        new Vector3(0, 10.6f, -2.9f),
    };
    
    public static float BossRotateSpeed = 300;

    /// <summary>
    /// Peak height that the jump state solves its gravity for.
    /// </summary>
    public static float BossJumpHeight = 5;
    public static float[] BossMoveSpeed = { 15f, 15f, 15f, 15f, 15f }; //不同新手的移动速度。
    /// <summary>
    /// Each entry stores two times as ratios; for example, 15/85 ≈ 0.176 and 1/4.5 ≈ 0.222.
    /// </summary>
    public static Vector2[] BossJumpTime = {
		   new Vector2(15.0f / 85.0f, 52.5f / 85.0f), 
		   new Vector2(1.0f / 4.5f, 3.6666667f / 4.5f),
           new Vector2(1.0f / 4.5f, 3.6666667f / 4.5f),
           new Vector2(1.0f / 4.5f, 3.6666667f / 4.5f) };  // 新手1和2和3的跳跃时间。

    public static float[] BossJumpHorizontalSpeed = { 15, 13, 13, 13, 5 };
}
