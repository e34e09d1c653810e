/*
 * Swaps two object groups across a delayed despawn. Enabling shows startObject and hides
 * endObject, and DelayedQuit flips them before the base class handles the pool name and delay.
 */
using UnityEngine;

public class DCSetActiveDelayedDespawn : DCDelayedDespawn {
	
	public GameObject[] startObject;
	public GameObject[] endObject;
	
	void OnEnable () {
		for(int i = 0; i < startObject.Length; i++)
			startObject[i].SetActive(true);
		
		for(int i = 0; i < endObject.Length; i++)
			endObject[i].SetActive(false);
	}
	
	public override void DelayedQuit (string poolName, float time)
	{
		for(int i = 0; i < startObject.Length; i++)
			startObject[i].SetActive(false);
		
		for(int i = 0; i < endObject.Length; i++)
			endObject[i].SetActive(true);
		
		base.DelayedQuit(poolName, time);
	}
}
