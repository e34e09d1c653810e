using UnityEngine;

/// <summary>
/// Background music on one looping AudioSource, made on first use and kept across scenes. Volumes
/// run 0..1; fade times are real seconds, so fades go on while the game is paused, and 0 means at
/// once.
/// </summary>
public class MusicManager : MonoBehaviour
{
	static MusicManager instance;

	AudioSource audioSource;

	// The volume set by setVolume; a newly played clip fades in to it.
	float volume = 1f;

	float fadeTarget;
	// Volume change per real second; 0 while no fade runs.
	float fadeSpeed;

	// Set while the playing clip fades out before nextClip takes its place.
	bool isChanging;
	AudioClip nextClip;
	float nextFadeInTime;

	static MusicManager GetInstance()
	{
		if (instance == null) {
			GameObject obj = new GameObject("MusicManager");
			DontDestroyOnLoad(obj);
			instance = obj.AddComponent<MusicManager>();
			instance.audioSource = obj.AddComponent<AudioSource>();
			instance.audioSource.loop = true;
		}
		return instance;
	}

	/// <summary>
	/// Fades the playing music out over fadeOutTime, then plays clip from silence up to the set
	/// volume over fadeInTime.
	/// </summary>
	public static void play(AudioClip clip, float fadeOutTime, float fadeInTime)
	{
		MusicManager mm = GetInstance();
		mm.isChanging = true;
		mm.nextClip = clip;
		mm.nextFadeInTime = fadeInTime;
		// Nothing playing has nothing to fade out.
		mm.FadeTo(0f, mm.audioSource.isPlaying ? fadeOutTime : 0f);
	}

	public static void setVolume(float newVolume)
	{
		setVolume(newVolume, 0f);
	}

	public static void setVolume(float newVolume, float fadeTime)
	{
		MusicManager mm = GetInstance();
		mm.volume = newVolume;
		// While a clip change fades out, the new clip fades in to this volume instead.
		if (!mm.isChanging)
			mm.FadeTo(newVolume, fadeTime);
	}

	void FadeTo(float target, float time)
	{
		fadeTarget = target;
		if (time > 0f) {
			fadeSpeed = Mathf.Abs(target - audioSource.volume) / time;
			if (fadeSpeed > 0f)
				return;
		}
		audioSource.volume = target;
		fadeSpeed = 0f;
		FadeEnd();
	}

	void FadeEnd()
	{
		if (isChanging) {
			isChanging = false;
			audioSource.clip = nextClip;
			audioSource.Play();
			FadeTo(volume, nextFadeInTime);
		}
	}

	void Update()
	{
		if (fadeSpeed > 0f) {
			audioSource.volume = Mathf.MoveTowards(audioSource.volume, fadeTarget, fadeSpeed * Time.unscaledDeltaTime);
			if (audioSource.volume == fadeTarget) {
				fadeSpeed = 0f;
				FadeEnd();
			}
		}
	}
}
