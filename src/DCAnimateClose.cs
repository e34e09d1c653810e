/*
 * Quit and Kill first set the Animator's exitTrigger and finish when OnActionEnd fires or after
 * quitDuration seconds. Quit then runs the base Quit; Kill destroys the GameObject. Startup
 * rewinds the Animator to its Awake state if a close was still pending.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DCAnimateClose:DCObject
{
	public static int exitTriggerHash;
	protected Animator anim;
	public float quitDuration = 0.5f;
	[HideInNormalInspectorAttribute]
	public bool isQuit = false;
	[HideInNormalInspectorAttribute]
	public bool isKill = false;
	protected float quitStartTime;

	int defaultStateHash; 
	void Awake()
	{
		anim = (Animator)gameObject.GetComponent("Animator");
		if (anim != null) {
			// Records the starting state so Startup can jump back to it after an interrupted exit.
			defaultStateHash=anim.GetCurrentAnimatorStateInfo(0).shortNameHash;
			// The static hash is computed once and shared by every instance.
			if (exitTriggerHash == 0) {
				exitTriggerHash = Animator.StringToHash ("exitTrigger");
			}
		}
	}

	void Start()
	{
		isQuit = false;
		isKill=false;
	}
	public override void Startup ()
	{
		if (isKill || isQuit) {
			if (isKill)
				OnActionEnd.OnAction -= KillEnd;
			if (isQuit)
				OnActionEnd.OnAction -= QuitEnd;
			anim.Play(defaultStateHash,-1,0);
			isQuit = false;
			isKill = false;
		}
		base.Startup ();
		
	}
	
	public override void Kill ()
	{
		isKill = true;
		quitStartTime = Time.time;
		if (anim != null) {
			anim.SetTrigger (exitTriggerHash);
			OnActionEnd.OnAction += KillEnd;
		} else {
			KillEnd ();
		}
	}
	
	public override void Quit ()
	{
		if (gameObject.activeSelf) {
			isQuit = true;
			quitStartTime = Time.time;
			if (anim != null) {
				anim.SetTrigger (exitTriggerHash);
				OnActionEnd.OnAction += QuitEnd;
			} else {
				QuitEnd ();
			}
		}
	}
	protected void KillEnd()
	{
		isQuit = false;
		isKill = false;
		OnActionEnd.OnAction -= KillEnd;
		if (Time.timeScale > 0)
			GameObject.Destroy (gameObject,0.001f);
		else
			GameObject.Destroy (gameObject);
	}
	public void QuitEnd()
	{
		isQuit = false;
		isKill = false;
		OnActionEnd.OnAction -= QuitEnd;
		base.Quit();
		
	}
	void Update ()
	{
		// Timeout fallback if OnActionEnd never fires. The flags are cleared before the handler
		// runs so this branch fires only once. The handler also removes its OnActionEnd
		// subscription.
		if (isQuit||isKill){
			if (Time.time > quitStartTime + quitDuration) {
				bool wasQuit = isQuit;
				isQuit = false;
				isKill = false;
				if (wasQuit)
					QuitEnd ();
				else
					KillEnd ();
			}
		}
	}
}
