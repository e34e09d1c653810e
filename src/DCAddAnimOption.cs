/*
 * When the object is enabled, plays startAnim on the Animation component at speed, starting at
 * startTime or at a random point in the clip. An empty startAnim does nothing.
 */
using System;

using UnityEngine;

[AddComponentMenu("ValtaLix/anim/animOption")]
public class DCAddAnimOption : MonoBehaviour
{
	public float startTime;
	public bool isRandomStart;
	public string startAnim;
	public float speed=1;
	void OnEnable () {
		if(!string.IsNullOrEmpty(startAnim)){
			GetComponent<Animation>()[startAnim].time=isRandomStart?UnityEngine.Random.Range(0f,GetComponent<Animation>()[startAnim].length):startTime;
			GetComponent<Animation>()[startAnim].speed=speed;
			GetComponent<Animation>().Play(startAnim);
		}
	}
}
