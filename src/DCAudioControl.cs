/*
 * Drives an AudioSource as a DCObject. Startup enables and plays it, fading from 0 to the cached
 * volume over fadeTime through a DCAnimation 0..100 counter. Quit fades back down before stopping
 * and disabling it. Update watches the clip length, returning a non-looping sound to ready and,
 * with endWithSoundOver, calling the overridable WaitAndSoundEnd. Start or init must run before
 * Startup, since they cache the source.
 */
using UnityEngine;
using System.Collections;

public class DCAudioControl : DCObject
{
	public enum Stat
	{
		ready,
		fadein,
		fadeout,
		play
	}
	protected AudioSource aSrc;
	protected float volume;
	protected bool isStart=false;
	public float fadeTime;
	public bool endWithSoundOver;
	float soundEndTime;
	
	public Stat stat=Stat.ready;

	void Start()
	{
		stat = Stat.ready;
		// Caches the source and its original volume once per enable cycle; OnDisable clears
		// isStart so this repeats next time.
		if (!isStart) {
			
			stat=Stat.ready;
			isStart = true;
			aSrc=(AudioSource)gameObject.GetComponent(typeof(AudioSource));
			volume=aSrc.volume;
			aSrc.enabled = false;
		}
	}
	public void init(){
		if (!isStart) {
			
			stat=Stat.ready;
			isStart = true;
			aSrc=(AudioSource)gameObject.GetComponent(typeof(AudioSource));
			volume=aSrc.volume;
			aSrc.enabled = false;
		}
	}
	public override void Startup ()
	{
		// Ignored while already playing or fading in, so repeated calls do not restart the clip.
		if (stat != Stat.play&&stat!=Stat.fadein) {

			audioStart();

			if (fadeTime > 0) {
				stat = Stat.fadein;
				aSrc.volume = 0;
				// For example 0.5 s at 30 fps gives 15 volume steps; a fadeTime under one frame
				// gives 1 step.
				int step=Mathf.Max(1,Mathf.FloorToInt(fadeTime*SettingData.Instance.fps));
				DCAnimation.Stop(gameObject);
				// Any running fade is removed first, so a fade-out cannot keep writing the volume.
				DCAnimation.AddCountAnim (gameObject,0,100,step, fadeTime,audioFade,audioFadeInEnd,true);
			} else {
				stat = Stat.play;
				aSrc.volume = volume;
			}
			soundEndTime=aSrc.clip.length+Time.time;
			base.Startup ();
		}
	}
	
	public override void Quit ()
	{		
		if (stat != Stat.ready&&stat!=Stat.fadeout){
			if(fadeTime>0) {
				stat = Stat.fadeout;
				int step=Mathf.Max(1,Mathf.FloorToInt(fadeTime*SettingData.Instance.fps));
				DCAnimation.Stop(gameObject);
				// base.Quit below runs at once, not after the fade.
				DCAnimation.AddCountAnim (gameObject,100,0,step, fadeTime,audioFade,audioEnd,true);
			}else {
				stat = Stat.ready;
				audioEnd();
			}
			base.Quit ();
		}	
	}
	public void audioFade(long n){
		// n is the counter's percent: volume 0.8 at n = 50 gives 0.4.
		aSrc.volume = volume * (n/100f);
	}

	public void audioStart(){
		aSrc.enabled = true;
		aSrc.Play ();
	}
	public void audioFadeInEnd(){
		stat = Stat.play;
		aSrc.volume = volume;
	}
	public void audioEnd(){
		aSrc.volume = 0;
		aSrc.Stop ();
		aSrc.enabled = false;
		stat = Stat.ready;
		if (endWithSoundOver) {
			GameObject.Destroy (gameObject);
		}
	}
	void OnDisable()
	{	
		isStart =false;
	}
	
	IEnumerator waitForSoundStop()
	{
		
		yield return new WaitForSeconds (aSrc.clip.length);
		stat = Stat.ready;
	}
	public virtual IEnumerator waitForSoundEnd ()
	{
		
		yield return new WaitForSeconds (aSrc.clip.length);
		GameObject.Destroy (gameObject);
	}
	public virtual void WaitAndSoundEnd(){
		GameObject.Destroy (gameObject);
	}
	void Update(){
		// An end time of 0 means none is pending. A looping sound stays in play, but
		// endWithSoundOver still ends it after one clip length.
		if(Time.time>soundEndTime&&soundEndTime>0){
			if(!aSrc.loop){
				stat = Stat.ready;
				soundEndTime=0;
			}
			if(endWithSoundOver){
				WaitAndSoundEnd();
				soundEndTime=0;
			}
		}
	}
}
