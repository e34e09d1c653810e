/*
 * Drives a particle system's emission rate, start speed and start size from curves sampled by
 * seconds since enable. Each property is driven only when its dontUse flag is false.
 */
using UnityEngine;

public class DCParticleRateAnim : MonoBehaviour {
	
	public ParticleSystem ptc;
	
	public AnimationCurve rateCrv;
	public AnimationCurve speedCrv;
	public AnimationCurve sizeCrv;
	
	/// <summary>
	/// When set, enabling clears particles still alive before the curves restart from time zero.
	/// </summary>
	public bool reset;
	
	public bool dontUseRate = true;
	public bool dontUseSpeed = true;
	public bool dontUseSize = true;
	
	float startTime;

	void Awake () {
		if(ptc == null) ptc = gameObject.GetComponent<ParticleSystem>();
	}
	
	void OnEnable () {
		if(reset)
			ptc.Clear();
		
		startTime = Time.time;
	}

	void Update () {
		if(!dontUseRate)
		{
			float val = rateCrv.Evaluate(Time.time - startTime);
			
			ptc.emissionRate = val;
		}
		
		if(!dontUseSpeed)
		{
			float val = speedCrv.Evaluate(Time.time - startTime);
			
			ptc.startSpeed = val;
		}
		
		if(!dontUseSize)
		{
			float val = sizeCrv.Evaluate(Time.time - startTime);
			
			ptc.startSize = val;
		}
	}
}
