using UnityEngine;
using System.Collections;

/// <summary>
/// Shared helpers: named sound pops, number and time formatting, parenting, array lookup and a
/// random point in a box.
/// </summary>
public static class DCUtility
{
	static GameObject poolSoundPrefab;

	/// <summary>
	/// Plays a sound from AudioProvider at the world origin with its own pitch and volume. Returns
	/// the sound object, or null when effects are off, the name is unknown or its group is still
	/// throttled, so the result also tells whether the sound played.
	/// </summary>
	public static GameObject soundPopAtOrigin(string soundName, bool isLoop = false)
	{
		return SoundPop(soundName, Vector3.zero, null, null, isLoop, false);
	}

	/// <summary>
	/// pitch and volume replace the sound's own values.
	/// </summary>
	public static GameObject soundPopAtOrigin(string soundName, float pitch, float volume)
	{
		return SoundPop(soundName, Vector3.zero, pitch, volume, false, false);
	}

	public static GameObject soundPopVolume(string soundName, float volume, Vector3 pos, bool isLoop)
	{
		return SoundPop(soundName, pos, null, volume, isLoop, false);
	}

	/// <summary>
	/// Plays at the object's position; the sound object is not parented to it.
	/// </summary>
	public static GameObject soundPop(GameObject obj, string soundName, bool isLoop)
	{
		return SoundPop(soundName, obj.transform.position, null, null, isLoop, false);
	}

	/// <summary>
	/// Spawns the sound object from the "audio" pool; DCAudioControlPoolSpawner returns it there
	/// when the clip ends.
	/// </summary>
	public static GameObject soundPopAtOriginPoolSpawn(string soundName)
	{
		return SoundPop(soundName, Vector3.zero, null, null, false, true);
	}

	static GameObject SoundPop(string soundName, Vector3 pos, float? pitch, float? volume, bool isLoop, bool isPoolSpawn)
	{
		// Effects are on or off as a whole, the same test BgSoundPop makes.
		if(SettingData.Instance == null || SettingData.Instance.effectVolume <= 0f)
			return null;
		if(AudioProvider.Instance == null)
			return null;

		DCAudioData data = AudioProvider.Instance.GetAudioData(soundName);
		if(data == null || !AudioProvider.Instance.GetSoundIsAvailable(data))
			return null;
		// A clip given only by its Resources path is loaded once and kept.
		if(data.clip == null && !string.IsNullOrEmpty(data.clipPath))
			data.clip = Resources.Load<AudioClip>(data.clipPath);

		GameObject soundObj;
		if(isPoolSpawn)
		{
			soundObj = PoolManagerUtility.Spawn("audio", GetPoolSoundPrefab(), pos, Quaternion.identity, null).gameObject;
		}
		else
		{
			soundObj = new GameObject(soundName, typeof(AudioSource), typeof(DCAudioControl));
			soundObj.transform.position = pos;
		}

		AudioSource aSrc = soundObj.GetComponent<AudioSource>();
		AudioProvider.Instance.PlayAudioSource(aSrc, soundName);
		if(pitch.HasValue)
			aSrc.pitch = pitch.Value;
		if(volume.HasValue)
			aSrc.volume = volume.Value;
		aSrc.loop = isLoop;

		// init captures the volume set above as the full level; Startup plays it. A one-shot sound
		// removes itself when the clip ends, a loop keeps playing until its caller ends it.
		DCAudioControl control = soundObj.GetComponent<DCAudioControl>();
		control.endWithSoundOver = !isLoop;
		control.init();
		control.Startup();
		return soundObj;
	}

	/// <summary>
	/// The pooled sound object is cloned from one inactive template kept across scenes.
	/// </summary>
	static GameObject GetPoolSoundPrefab()
	{
		if(poolSoundPrefab == null)
		{
			poolSoundPrefab = new GameObject("audio", typeof(AudioSource), typeof(DCAudioControlPoolSpawner));
			poolSoundPrefab.SetActive(false);
			Object.DontDestroyOnLoad(poolSoundPrefab);
		}
		return poolSoundPrefab;
	}

	/// <summary>
	/// Shortens a number with K, M, B or T per thousand step, e.g. 12345 gives "12.3K" with
	/// isDecimal and "12K" without. Digits are cut, not rounded, so 1999 gives "1.9K". Values under
	/// 1000 are shown whole.
	/// </summary>
	public static string intToSimple(double num, bool isDecimal)
	{
		string[] units = { "", "K", "M", "B", "T" };
		int unit = 0;
		while(System.Math.Abs(num) >= 1000 && unit < units.Length - 1)
		{
			num /= 1000;
			unit++;
		}
		if(unit == 0)
			return System.Math.Floor(num).ToString();
		if(isDecimal)
			return (System.Math.Floor(num * 10) / 10).ToString("0.#") + units[unit];
		return System.Math.Floor(num).ToString() + units[unit];
	}

	/// <summary>
	/// Whole seconds, cut down: type 0 gives minutes and seconds "mm:ss" (e.g. 91.5 gives
	/// "01:31", 3700 gives "61:40"); any other type gives "hh:mm:ss".
	/// </summary>
	public static string GetTimeString(float seconds, int type)
	{
		int total = Mathf.Max(0, Mathf.FloorToInt(seconds));
		if(type == 0)
			return string.Format("{0:00}:{1:00}", total / 60, total % 60);
		return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
	}

	/// <summary>
	/// Milliseconds of real time since startup; it runs on while timeScale is 0.
	/// </summary>
	public static float GetMSTime()
	{
		return Time.realtimeSinceStartup * 1000f;
	}

	/// <summary>
	/// Index of the first element equal to key, or -1.
	/// </summary>
	public static int getIndexOfArray(string[] array, string key)
	{
		return System.Array.IndexOf(array, key);
	}

	/// <summary>
	/// A random world point inside the box, following its centre, size, rotation and scale.
	/// </summary>
	public static Vector3 getRandomPosFromCollider(BoxCollider collider)
	{
		Vector3 half = collider.size * 0.5f;
		Vector3 local = collider.center + new Vector3(Random.Range(-half.x, half.x), Random.Range(-half.y, half.y), Random.Range(-half.z, half.z));
		return collider.transform.TransformPoint(local);
	}

	/// <summary>
	/// With isLocal the child keeps its local position, rotation and scale under the new parent;
	/// without it, its world pose.
	/// </summary>
	public static void setToChild(GameObject child, GameObject parent, bool isLocal)
	{
		child.transform.SetParent(parent.transform, !isLocal);
	}

	/// <summary>
	/// Sets the pose after parenting: with isLocal pos and rot are relative to the parent, without
	/// it they are world values. scale is always the local scale.
	/// </summary>
	public static void setToChild(GameObject child, GameObject parent, Vector3 pos, Quaternion rot, Vector3 scale, bool isLocal)
	{
		Transform tr = child.transform;
		tr.SetParent(parent.transform, !isLocal);
		if(isLocal)
		{
			tr.localPosition = pos;
			tr.localRotation = rot;
		}
		else
		{
			tr.position = pos;
			tr.rotation = rot;
		}
		tr.localScale = scale;
	}

	/// <summary>
	/// A copy sharing nothing with the original, nested tables and values included, made by a
	/// round trip through the save files' binary serialization; every value must be serializable.
	/// </summary>
	public static Hashtable DeepCopy(Hashtable table)
	{
		return DCFileManager.ByteArrayToObject<Hashtable>(DCFileManager.ToByteArray(table));
	}
}
