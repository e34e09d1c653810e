/*
 * Swaps two groups of particle animators across a delayed despawn. Enabling shows the start group
 * and hides the quit group, and DelayedQuit reverses this before the base class takes the pool
 * name and delay.
 */
using UnityEngine;

public class DCParticleDelayedDespawn : DCDelayedDespawn {
	
	public DCParticleRateAnim[] startRate;
	public DCParticleRateAnim[] quitRate;
	
	void OnEnable () {
		for(int i = 0; i < startRate.Length; i++)
			startRate[i].gameObject.SetActive(true);
		
		for(int i = 0; i < quitRate.Length; i++)
			quitRate[i].gameObject.SetActive(false);
	}
	
	public override void DelayedQuit (string poolName, float time)
	{
		for(int i = 0; i < startRate.Length; i++)
			startRate[i].gameObject.SetActive(false);
		
		for(int i = 0; i < quitRate.Length; i++)
			quitRate[i].gameObject.SetActive(true);
		
		base.DelayedQuit(poolName, time);
	}
}
