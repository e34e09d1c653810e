/*
 * Sends a named message to the target, with no error if nothing receives it.
 */
using UnityEngine;

public class DCSendMessage : MonoBehaviour {
	
	public GameObject target;
	
	public void SendMessageToTarget (string msg)
	{
		target.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
	}
}
