/*
 * Exposes a settings data block through a static Instance; the last DCSetting to wake replaces it.
 */
using UnityEngine;

public class DCSetting : MonoBehaviour
{
	public DCSettingData data;
	
	public static DCSetting Instance;
		
	void Awake ()
	{
		Instance = this;
	}
}

[System.Serializable]
public class DCSettingData
{
	public bool enableSound;
	public bool enableMusic;
	
	public float soundVolume;
	public float musicVolume;
	
	public DCControlType controlType;
}
