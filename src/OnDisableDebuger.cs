/*
 * Logs a fixed message each time this component is disabled.
 */
using UnityEngine;

public class OnDisableDebuger : MonoBehaviour 
{
	void OnDisable()
	{
		Debug.Log ("break!");
	}
}
