/*
 * Moves the particle system's renderer into the named sorting layer each time the object is
 * enabled.
 */
using UnityEngine;

public class DCParticleToLayer : MonoBehaviour {
	
	public ParticleSystem ptcSystem;
	
	public string sortingLayerName;
	
	void Awake () {
		if(ptcSystem == null) ptcSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	void OnEnable () {
		ptcSystem.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
}
