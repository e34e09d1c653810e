/*
 * Minimal DCObject: Startup shows the object and plays its Animation if it has one, and Quit hides
 * it.
 */
using UnityEngine;

public class DCSimpleObject : DCObject {
	
	public override void Quit () {
		base.gameObject.SetActive(false);
	}
	
	public override void Startup () {
		base.gameObject.SetActive(true);
		
		if(base.gameObject.GetComponent<Animation>() != null)
		base.gameObject.GetComponent<Animation>().Play();
	}
}
