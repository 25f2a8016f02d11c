/*
 * Logs a test string split at its [n] markers once at start, then spins the object about Y.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    private float mStartTime = 0;

    void Start()
    {
        mStartTime = Time.time;

        string testStr = "111[n]2222[n]3333";
        testStr = testStr.Replace("[n]", "|");
        string[] strList = testStr.Split(new char[] {'|' });
        foreach (string str in strList)
        {
            Debug.Log("sss : " + str);
        }
    }

    void LateUpdate()
    {
        // 60 degrees per second since Start, so 1.5 s gives 90 degrees.
        float timeTrans = (Time.time - mStartTime) * 60.0f;
        transform.rotation = Quaternion.Euler(0, timeTrans, 0);
    }
}
