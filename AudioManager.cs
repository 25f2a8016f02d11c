/*
 * Plays the game's sounds and music. Each sound is the prefab at its AudioName path, placed at the
 * given position or on the given object, played on its AudioSource at the user's sound volume and
 * removed after SOUND_LIFE_TIME seconds; loops stay until StopSound. The Single variants don't
 * start a sound whose previous copy still plays. Nothing plays while the user has turned sound
 * (or, for PlayMusic, music) off. The main menu puts the manager on its camera; elsewhere
 * GetInstance makes one that lives across levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static float SOUND_LIFE_TIME = 3.0f;

	protected static AudioManager instance;

	protected Dictionary<string, GameObject> mPlaying = new Dictionary<string, GameObject>();
	protected GameObject mMusic;
	protected string mMusicName = string.Empty;

	public static AudioManager GetInstance()
	{
		if (instance == null)
		{
			GameObject obj = new GameObject("AudioManager");
			DontDestroyOnLoad(obj);
			obj.AddComponent<AudioManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	protected string Key(string name, GameObject entityObject)
	{
		return entityObject == null ? name : name + "#" + entityObject.GetHashCode();
	}

	protected GameObject Play(string name, GameObject entityObject, Vector3 position, bool single, bool loop)
	{
		if (!GameApp.GetInstance().GetUserState().GetPlaySound())
		{
			return null;
		}
		string key = Key(name, entityObject);
		GameObject playing;
		if (mPlaying.TryGetValue(key, out playing) && playing != null)
		{
			if (single || loop)
			{
				return playing;
			}
		}
		GameObject prefab = Resources.Load(name) as GameObject;
		GameObject sound = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		if (entityObject != null)
		{
			sound.transform.parent = entityObject.transform;
		}
		AudioSource source = sound.GetComponent<AudioSource>();
		source.volume = GameApp.GetInstance().GetUserState().GetSoundVolume();
		source.Play();
		mPlaying[key] = sound;
		if (!loop)
		{
			Destroy(sound, SOUND_LIFE_TIME);
		}
		return sound;
	}

	public void PlaySound(string name, GameObject entityObject = null)
	{
		Play(name, entityObject, entityObject == null ? transform.position : entityObject.transform.position, false, false);
	}

	public void PlaySoundSingle(string name)
	{
		Play(name, null, transform.position, true, false);
	}

	public void PlaySoundAt(string name, Vector3 position)
	{
		Play(name, null, position, false, false);
	}

	public void PlaySoundAt(string name, GameObject entityObject, Vector3 position, AudioRolloffMode audioRolloffMode = AudioRolloffMode.Logarithmic, float maxDistance = 500.0f)
	{
		Play(name, entityObject, position, false, false);
	}

	public void PlaySoundSingleAt(string name, Vector3 position)
	{
		Play(name, null, position, true, false);
	}

	public void PlaySoundSingleAt(string name, GameObject entityObject, Vector3 position, AudioRolloffMode audioRolloffMode = AudioRolloffMode.Logarithmic, float maxDistance = 500.0f)
	{
		Play(name, entityObject, position, true, false);
	}

	public void PlaySoundLoop(string name, GameObject entityObject, Transform entityTransform)
	{
		Play(name, entityObject, entityTransform == null ? transform.position : entityTransform.position, false, true);
	}

	public void PlaySoundSingleLoop(string name, GameObject entityObject = null, Transform entityTransform = null)
	{
		Play(name, entityObject, entityTransform == null ? transform.position : entityTransform.position, true, true);
	}

	public void StopSound(string name, GameObject entityObject = null)
	{
		string key = Key(name, entityObject);
		GameObject playing;
		if (mPlaying.TryGetValue(key, out playing))
		{
			mPlaying.Remove(key);
			if (playing != null)
			{
				playing.GetComponent<AudioSource>().Stop();
				Destroy(playing);
			}
		}
	}

	public void PlayMusic(string name)
	{
		if (mMusic != null)
		{
			Destroy(mMusic);
			mMusic = null;
		}
		mMusicName = name;
		if (!GameApp.GetInstance().GetUserState().GetPlayMusic())
		{
			return;
		}
		GameObject prefab = Resources.Load(name) as GameObject;
		mMusic = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
		mMusic.transform.parent = transform;
		AudioSource source = mMusic.GetComponent<AudioSource>();
		source.volume = GameApp.GetInstance().GetUserState().GetMusicVolume();
		source.Play();
	}

	public bool IsPlayingMusic(string name)
	{
		return mMusic != null && mMusicName == name && mMusic.GetComponent<AudioSource>().isPlaying;
	}
}
