using UnityEngine;

public class AdvancedShotgunAnimationScript : MonoBehaviour
{
	protected Timer aniTimer = new Timer ();
    // Use this for initialization
    void Start()
    {
		aniTimer.SetTimer (0.5f, false);
    }

    // Update is called once per frame
    void Update()
    {
		if (aniTimer.Ready ()) {
			animation["fire"].wrapMode = WrapMode.Once;
			animation.Play("fire");
			aniTimer.Do();
		}
    }
}
