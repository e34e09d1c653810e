/*
 * On click, closes parentObj: GameObjectProvider kills or quits it, or without a provider instance
 * it is destroyed or deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DCButtonToClose:DCButtonToAction
{
	public GameObject parentObj;
	public bool closeAndDestroy=false;
	public bool ignoreWaitEndOfFrame=false;
	
	public override void ButtonAct(){
		if (gameObject.activeSelf) {
			// By default, the close waits for the end of the frame. That coroutine needs an active
			// object, so an inactive one closes at once.
			if(ignoreWaitEndOfFrame){
				Close ();
			}else{
				StartCoroutine(CloseAct());
			}
		} else {
			Close ();
		}
	}
	IEnumerator CloseAct(){
		yield return new WaitForEndOfFrame();
		Close ();
	}
	void Close ()
	{
		if (closeAndDestroy) {
			if(GameObjectProvider.Instance!=null)
				GameObjectProvider.Instance.KillObject (parentObj);
			else
				GameObject.Destroy(parentObj);
		}else{
			if(GameObjectProvider.Instance!=null)
				GameObjectProvider.Instance.QuitObject(parentObj);
			else
				parentObj.SetActive(false);
		}
	}
}
