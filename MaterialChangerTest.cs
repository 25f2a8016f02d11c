/*
 * Every three seconds, swaps this object's material between the two assigned materials through
 * MaterialChanger. Because isNew starts false, the first swap applies newMaterial.
 */
using UnityEngine;

public class MaterialChangerTest : MonoBehaviour
{
    public Material newMaterial;
    public Material oldMaterial;
    bool isNew;

    private float timeToChange;
    private float timeInterval = 3.0f;


    // Use this for initialization
    void Start()
    {
        timeToChange = Time.time + timeInterval;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > timeToChange)
        {
            // The next deadline is counted from the current time, not from the old deadline, so a
            // slow frame pushes later swaps back and never causes catch-up swaps.
            timeToChange = Time.time + timeInterval;
            OnClick();
        }
    }

    void OnClick()
    {
        if (isNew == true)
        {
            MaterialChanger.Change(gameObject, oldMaterial);
            isNew = false;
        }
        else
        {
            MaterialChanger.Change(gameObject, newMaterial);
            isNew = true;
        }
    }
}
