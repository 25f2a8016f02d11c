/*
 * Plays menu music on all of this object's AudioSources and re-applies the user's music on/off and
 * volume settings every frame. Stop fades every source out over stopIntermission seconds of real
 * time, then destroys the object.
 */
using UnityEngine;

public class MenuMusicScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once the object is gone.
    /// </summary>
    public static MenuMusicScript mInstance;
    
    private bool stop;
    private float stopStartTime;
    private float stopIntermission = 1.5f;

	void Awake () {
        mInstance = this;

        AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
	    foreach(AudioSource source in audioSources) {
            if (!GameApp.GetInstance().GetUserState().GetPlayMusic()) {
                source.Stop();
            }
            source.volume = GameApp.GetInstance().GetUserState().GetMusicVolume();
	    }
	}

    void OnDestroy() {
        mInstance = null;
    }
	
	void Start () {
	
	}
	
	void Update () {
        if (stop) {
            if (RealTime.time - stopStartTime <= stopIntermission) {
                AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
                foreach (AudioSource source in audioSources) {
                    // This scales the user's music volume by a factor that falls linearly. At
                    // 0.75 s elapsed the factor is 0.5.
                    source.volume = GameApp.GetInstance().GetUserState().GetMusicVolume()
                        * (1.0f - (RealTime.time - stopStartTime) / stopIntermission);
                }
            } else {
                Destroy(gameObject);
            }
            // Returning here stops the settings update below from restoring the volume during the
            // fade.
            return;
        }

        AudioSource[] audioSources2 = gameObject.GetComponents<AudioSource>();
        foreach (AudioSource source in audioSources2) {
            if (!GameApp.GetInstance().GetUserState().GetPlayMusic()) {
                source.Stop();
            }
            source.volume = GameApp.GetInstance().GetUserState().GetMusicVolume();
        }
        // With two or more sources, the second is started when both have stopped and music is
        // enabled.
        if (gameObject.GetComponents<AudioSource>().Length > 1) {
            if (gameObject.GetComponents<AudioSource>()[0].isPlaying == false
                && gameObject.GetComponents<AudioSource>()[1].isPlaying == false) {

                if (GameApp.GetInstance().GetUserState().GetPlayMusic()) {
                    gameObject.GetComponents<AudioSource>()[1].Play();
                }
            }
        }
	}

    public void Stop() {
        stop = true;
        stopStartTime = RealTime.time;
    }
}
