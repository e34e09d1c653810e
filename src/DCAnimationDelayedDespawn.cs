/*
 * Starts endAnimationName on the Animation component at once, then runs the base delayed quit with
 * the same pool and time.
 */
using UnityEngine;

public class DCAnimationDelayedDespawn : DCDelayedDespawn
{
	public string endAnimationName;
	public override void DelayedQuit (string poolName, float time)
	{
		GetComponent<Animation>().PlayQueued(endAnimationName,QueueMode.PlayNow);
		base.DelayedQuit(poolName, time);
	}

	
	
	
}
