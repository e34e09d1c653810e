/*
 * Plays the named sound through DCUtility each time the object is enabled.
 */
using UnityEngine;

public class DCSoundPop : MonoBehaviour {
	
	public string soundName;
	
	void OnEnable () {
	
		DCUtility.soundPopAtOrigin(soundName, false);
	}
}
