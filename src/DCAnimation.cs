/*
 * Runs a timed counter or delay as a component. The static Add methods attach and configure an
 * instance and call Play. Update advances curTime by scaled smooth or unscaled real time times
 * speed, reporting each interval's value through OnIntervalInt or OnIntervalFloat. Wait mode
 * reports nothing and finishes once after totalDuration. Stop calls OnAnimFinish, then destroys
 * the component, or for the object-less wait, the GameObject it created.
 */
using UnityEngine;
using System;

public class DCAnimation : MonoBehaviour
{
	public enum AnimType
	{
		counting,
		countingFloat,
		wait
	}
	public enum AnimState
	{
		wait,
		play
	}
	/// <summary>
	/// When false, disabling the object destroys this component and ends the animation without
	/// OnAnimFinish.
	/// </summary>
	public bool dontDestroyAnim=false;
	AnimState animState;
	public AnimType animType;
	/// <summary>
	/// stepInt is the number of intervals; curStep is the 1-based index of the next value to
	/// report.
	/// </summary>
	public long fromInt,toInt,stepInt,curStep;
	public float fromFloat, toFloat,totalDuration,intervalDuration;
	public float curTime;
	public string formatString;
	public Action OnAnimFinish;
	public Action<long> OnIntervalInt;
	public Action<float> OnIntervalFloat;
	
	public bool isRealTimeAnim=false;
	/// <summary>
	/// Set only by the object-less AddWaitAnim, so that Stop removes the whole helper GameObject.
	/// </summary>
	public bool stopAndDestroyObj=false;
	
	/// <summary>
	/// overwrite reconfigures an existing DCAnimation on obj; otherwise a new component runs
	/// alongside any others. curTime is left as it was, so a reused component starts with its
	/// leftover time.
	/// </summary>
	public static void AddCountAnim(GameObject obj, long startNum, long endNum, int step, float duration,bool overwrite,Action<long> intervalHandler,Action finishHandler,bool isRealTimeAnim=false,bool disableDestroy=true)
	{
		DCAnimation anim;
		if(overwrite){
			anim=obj.GetComponent<DCAnimation>();
			if(anim==null){
				anim=obj.AddComponent<DCAnimation>();
			}
		}else{
			anim=obj.AddComponent<DCAnimation>();
		}
		
		anim.speed=1;
		anim.animType=AnimType.counting;
		anim.stopAndDestroyObj = false;
		anim.fromInt =startNum;
		anim.toInt = endNum;
		anim.stepInt = step;
		anim.dontDestroyAnim=disableDestroy;
		anim.totalDuration = duration;
		anim.OnIntervalInt = intervalHandler;
		anim.OnAnimFinish = finishHandler;
		anim.curStep = 1;
		anim.isRealTimeAnim = isRealTimeAnim;
		anim.Play();
	}
	
	public static void AddCountAnim(GameObject obj, long startNum, long endNum, int step, float duration,Action<long> intervalHandler,Action finishHandle,bool disableDestroy=true)
	{
		AddCountAnim(obj,startNum,endNum,step,duration,false,intervalHandler,finishHandle,false,disableDestroy);
	}
	/// <summary>
	/// isRealTimeAnim is not set here: a new component uses scaled time, and a reused one keeps its
	/// earlier setting.
	/// </summary>
	public static void AddCountFloatAnim(GameObject obj, float startNum, float endNum, int step, float duration,bool overwrite,Action<float> intervalHandler,Action finishHandler,bool disableDestroy=true)
	{
		DCAnimation anim;
		if(overwrite){
			anim=obj.GetComponent<DCAnimation>();
			if(anim==null){
				anim=obj.AddComponent<DCAnimation>();
			}
		}else{
			anim=obj.AddComponent<DCAnimation>();
		}
		
		anim.speed=1;
		anim.stopAndDestroyObj = false;
		anim.animType=AnimType.countingFloat;
		anim.fromFloat =startNum;
		anim.toFloat = endNum;
		anim.stepInt = step;
		anim.dontDestroyAnim=disableDestroy;
		anim.totalDuration = duration;
		anim.OnIntervalFloat = intervalHandler;
		anim.OnAnimFinish = finishHandler;
		anim.curStep = 1;
		anim.Play();
	}
	
	public static void AddCountFloatAnim(GameObject obj, float startNum, float endNum, int step, float duration,Action<float> intervalHandler,Action finishHandle,bool disableDestroy=true)
	{
		AddCountFloatAnim(obj,startNum,endNum,step,duration,false,intervalHandler,finishHandle,disableDestroy);
	}
	public static void AddWaitAnim(GameObject obj,float duration,Action finishHandelr,bool isRealTimeAnim,bool disableDestroy=true){
		DCAnimation anim=obj.AddComponent<DCAnimation>();
		anim.speed=1;
		anim.stopAndDestroyObj = false;
		anim.animType=AnimType.wait;
		anim.totalDuration=duration;
		anim.OnAnimFinish=finishHandelr;
		anim.dontDestroyAnim=disableDestroy;
		anim.curTime=0;
		anim.isRealTimeAnim=isRealTimeAnim;
		anim.Play();
	}
	
	/// <summary>
	/// Creates its own GameObject named wait, so the delay needs no scene object.
	/// </summary>
	public static void AddWaitAnim(float duration,Action finishHandelr,bool isRealTimeAnim,bool disableDestroy=true){
		GameObject obj=new GameObject("wait");
		DCAnimation anim=obj.AddComponent<DCAnimation>();
		anim.stopAndDestroyObj=true;
		anim.speed=1;
		anim.animType=AnimType.wait;
		anim.totalDuration=duration;
		anim.OnAnimFinish=finishHandelr;
		anim.dontDestroyAnim=disableDestroy;
		anim.curTime=0;
		anim.isRealTimeAnim=isRealTimeAnim;
		anim.Play();
	}
	
	/// <summary>
	/// Removes every DCAnimation on obj without calling OnAnimFinish.
	/// </summary>
	public static void Stop(GameObject obj)
	{
		DCAnimation[] anims = obj.GetComponents<DCAnimation>();
		if (anims != null) {						
			foreach(DCAnimation anim in anims){
				GameObject.Destroy(anim);
			}
		}
	}
	public void Play ()
	{
		switch (animType) {
		case AnimType.counting:
			// With equal endpoints, the single value is reported at once and Stop finishes the
			// animation.
			if (fromInt == toInt) {
				if (OnIntervalInt != null)
					OnIntervalInt (fromInt);
				Stop ();
			}
			
			// For example, 1 s over 30 steps gives about 0.033 s per reported value.
			intervalDuration = totalDuration / stepInt;
			break;
		case AnimType.countingFloat:
			if (fromFloat == toFloat) {
				if (OnIntervalFloat != null)
					OnIntervalFloat (fromFloat);
				Stop ();
			}
			intervalDuration = totalDuration / stepInt;
			break;
		}
		animState = AnimState.play;
		
	}
	public float speed;
	float realDeltaTime;
	float oldRealTime;
	/// <summary>
	/// Resets the real-time baseline so the time spent disabled is not counted as one step.
	/// </summary>
	void OnEnable(){
		oldRealTime=Time.realtimeSinceStartup;
	}
	/// <summary>
	/// The callback runs before destruction is requested.
	/// </summary>
	public void Stop ()
	{
		
		animState = AnimState.wait;
		if(OnAnimFinish!=null)
			OnAnimFinish ();
		if(stopAndDestroyObj)
			GameObject.Destroy(gameObject);
		else
			GameObject.Destroy (this);
	}
	
	/// <summary>
	/// Rewinds a counter to its first step; wait mode is left unchanged.
	/// </summary>
	public void Reset(){
		switch(animType){
		case AnimType.counting:
		case AnimType.countingFloat:
			curTime=0;
			curStep = 1;
			break;
		}
	}
	
	void OnDisable()
	{
		if (!dontDestroyAnim){
			Destroy (this);
		}
	}
	void Update ()
	{
		// Real delta is measured every frame, even when idle, so starting play does not inherit a
		// stale gap.
		realDeltaTime=Time.realtimeSinceStartup-oldRealTime;
		oldRealTime=Time.realtimeSinceStartup;
		if (animState == AnimState.play) {
			
			// isRealTimeAnim uses unscaled time, so the animation keeps running when timeScale is
			// zero.
			curTime+=(isRealTimeAnim?realDeltaTime:Time.smoothDeltaTime)*speed;
			switch (animType) {
			case AnimType.counting:
				// At most one value is reported per frame, and curTime restarts at zero, so
				// intervals shorter than a frame stretch the total duration.
				if (curTime > intervalDuration) {
					
					curTime = 0;
					// Multiplying before dividing keeps the last value exact: 0 to 100 in 15 steps
					// gives 6 at step 1 and 100 at step 15.
					long newValue = (long)(fromInt+ ((toInt - fromInt) * curStep) / stepInt);
					if (OnIntervalInt != null) {
						OnIntervalInt (newValue);
					}
					curStep++;
					// Stops right after reporting step stepInt, whose value is the end number.
					if (curStep > stepInt) {
						Stop ();
					}
				}
				break;
			case AnimType.countingFloat:
				if (curTime > intervalDuration) {
					
					curTime = 0;
					// For example, 0 to 1 over 4 steps gives 0.25, 0.5, 0.75 and 1.
					float newValue = fromFloat + (toFloat - fromFloat) * curStep / stepInt;
					if (OnIntervalFloat != null) {
						OnIntervalFloat (newValue);
					}
					curStep++;
					if (curStep > stepInt) {
						Stop ();
					}
				}
				break;
			case AnimType.wait:
				if (curTime > totalDuration) {
					Stop ();
				}
				
				break;
				
			}
		}
	}
}
