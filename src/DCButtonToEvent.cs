/*
 * On click, sends eventName to a PlayMaker FSM found by fsmObjName through GameObjectProvider, and
 * also to fsmObj when set.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DCButtonToEvent:DCButtonToAction
{
	
	public PlayMakerFSM fsmObj;
	public string fsmObjName;
	public string eventName;
	
	public override void ButtonAct(){
		if(!string.IsNullOrEmpty(fsmObjName)){
			PlayMakerFSM fsm =GameObjectProvider.Instance.GetFSM(fsmObjName);
			fsm.SendEvent(eventName);
		}
		if(fsmObj!=null){
			
			fsmObj.SendEvent(eventName);
		}
	}
	
}
