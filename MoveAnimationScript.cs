/*
 * Loops the object from startPosition toward endPosition in a two-second cycle while fading its
 * tint alpha in and out.
 */
using UnityEngine;

public class MoveAnimationScript : MonoBehaviour {

    public Vector3 startPosition;
    public Vector3 endPosition;
    public float time;

    public string colorPropertyName = "_TintColor";

    void Start() {
        transform.position = startPosition;
    }

    void Update() {
        time += Time.deltaTime;
        // Wrapping keeps time within 0–2, so the Lerp factor time*0.5 runs from 0 to 1.
        if (time > 2.0f) time -= 2.0f;

        transform.position = Vector3.Lerp(startPosition, endPosition, time*0.5f);
        if (Vector3.Distance(transform.position, endPosition) < 2.0f) {
            transform.position = startPosition;
        }

        Color c = Color.white;
        // Alpha peaks at time 1: time 0.5 gives 0.6, and time 1 gives 1.2, which is clamped to 1.
        c.a = (1.0f - Mathf.Abs(1.0f-time)) * 1.2f;
        if (c.a > 1.0f) {
            c.a = 1.0f;
        }

        renderer.material.SetColor(colorPropertyName, c);
    }
}
