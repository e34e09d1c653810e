/*
 * Pushes the Rigidbody with power when enabled, optionally zeroing its velocity first. With
 * everyframe set, it keeps adding power scaled by smoothDeltaTime each frame. isLocal applies the
 * force along the body's own axes.
 */
using UnityEngine;

public class DCAddVelocity : MonoBehaviour
{
	public bool initVelocity=false;
	public bool isLocal = false;
	public Vector3 power;
	public bool everyframe;
	
	void OnEnable ()
	{
		if (initVelocity)
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
		if (isLocal) {
			GetComponent<Rigidbody> ().AddRelativeForce (power);
		} else {
			GetComponent<Rigidbody> ().AddForce (power);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (everyframe) {
			if (isLocal) {
				GetComponent<Rigidbody> ().AddRelativeForce (power*Time.smoothDeltaTime);
			} else {
				GetComponent<Rigidbody> ().AddForce (power*Time.smoothDeltaTime);
			}
		}
	}
}
