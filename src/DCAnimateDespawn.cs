/*
 * Quit sets the Animator's exitTrigger and waits for OnActionEnd. It then despawns the transform
 * if the poolName pool spawned it, otherwise it runs DCObject's Quit. Without an Animator, it
 * finishes at once.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DCAnimateDespawn : DCObject
{
	
	public Animator anim;
	public string poolName;
	void Awake(){
		if(anim==null){
			anim=(Animator)gameObject.GetComponent("Animator");
		}
	}

	public override void Quit ()
	{
		if (anim != null) {
			anim.SetTrigger ("exitTrigger");
			OnActionEnd.OnAction += QuitEnd;
		} else {
			QuitEnd ();
		}
	}
	
	void QuitEnd()
	{
		OnActionEnd.OnAction -= QuitEnd;
		if (PathologicalGames.PoolManager.Pools[poolName].IsSpawned (transform)) {
			PathologicalGames.PoolManager.Pools [poolName].Despawn (transform);
		} else {
						base.Quit ();
				}
	}
}
