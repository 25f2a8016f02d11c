/*
 * Moves a tracer from beginPos toward endPos at speed, which is doubled in versus mode. It gathers
 * frame time and steps only after 0.03 s has built up, and turns itself off within one unit of
 * endPos.
 */
using UnityEngine;

public class FireLineScript : MonoBehaviour {

    public Vector3 beginPos;
    public Vector3 endPos;
    public float speed;
    protected float startTime;
    protected float deltaTime;

    private void Start()
    {
        startTime = Time.time;
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            speed *= 2.0f;
        }
    }

    private void Update()
    {
        deltaTime += Time.deltaTime;

        if (deltaTime < 0.03f)
        {
            return;
        }

        transform.Translate(speed*(endPos-beginPos).normalized*deltaTime, Space.World);
        if (Vector3.SqrMagnitude(transform.position - endPos) < 1.0f)
        {
            gameObject.SetActive(false);
        }

        deltaTime = 0.0f;
    }
}
