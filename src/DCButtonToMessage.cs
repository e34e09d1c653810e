/*
 * On click, SendMessage delivers message to this object, to targetObject and to an object found by
 * name through GameObjectProvider, each optional. A non-empty arg is passed as a string parameter.
 * Receivers are not required, so objects without a handler are skipped.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DCButtonToMessage:DCButtonToAction
{
	public bool messageToSelf;
	public GameObject targetObject;
	public string targetObjectName;
	public string message;
	public string arg;
	public override void ButtonAct(){
		// An empty message sends nothing and skips base.ButtonAct.
		if(string.IsNullOrEmpty(message))
			return;
		if(string.IsNullOrEmpty(arg)){
			if(messageToSelf)
				gameObject.SendMessage(message,SendMessageOptions.DontRequireReceiver);
			if(targetObject!=null){
				targetObject.SendMessage(message,SendMessageOptions.DontRequireReceiver);
			}
			if(!string.IsNullOrEmpty(targetObjectName)){
				GameObjectProvider.Instance.GetObject(targetObjectName).SendMessage(message,SendMessageOptions.DontRequireReceiver);
			}
		}else{
			
			if(messageToSelf)
				gameObject.SendMessage(message,arg,SendMessageOptions.DontRequireReceiver);
			if(targetObject!=null){
				targetObject.SendMessage(message,arg,SendMessageOptions.DontRequireReceiver);
			}
			if(!string.IsNullOrEmpty(targetObjectName)){
				GameObjectProvider.Instance.GetObject(targetObjectName).SendMessage(message,arg,SendMessageOptions.DontRequireReceiver);
			}
		}
		base.ButtonAct();
	}
}
