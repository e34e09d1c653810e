/*
 * Serializable settings for one named sound: a clip, a clip path, pitch, volume, range, spread and
 * group. The constructor defaults these to 1, 1, 10 and 10.
 */
using System;
using UnityEngine;

[Serializable]
public class DCAudioData
{
	public string name;
	public AudioClip clip;
	public string clipPath;
	[Range(0.0f, 2.0f)]
	public float pitch;
	[Range(0.0f, 1.0f)]
	public float volume;
	[Range(0.0f, 500.0f)]
	public float range;
	[Range(0.0f, 500.0f)]
	public float spread;
	public string groupName;
	public DCAudioData(){
		pitch=1;
		volume=1;
		range=10;
		spread=10;
	}
}
