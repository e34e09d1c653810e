/*
 * Sets the Rigidbody's drag and angular drag to initial values on enable, then replaces them once
 * with second values after time seconds of scaled game time. A negative value skips that
 * assignment.
 */
using UnityEngine;

public class DCAddDragByTime : MonoBehaviour
{
	public float initDrag = 0;
	public float initAngularDrag = 0;
	public float drag = 0;
	public float angularDrag = 0;
	public float time;
	float endTime;
	bool isSetted=false;
	
	
	void OnEnable ()
	{
		if (initDrag >= 0)
			GetComponent<Rigidbody> ().drag = initDrag;
		if (initAngularDrag >= 0)
			GetComponent<Rigidbody> ().angularDrag = initAngularDrag;
		isSetted = false;
		endTime=Time.time + time;
	}
	void Update ()
	{
		if (!isSetted && Time.time > endTime) {
			
			if (drag >= 0)
				GetComponent<Rigidbody> ().drag = drag;
			if (angularDrag >= 0)
				GetComponent<Rigidbody> ().angularDrag = angularDrag;
			isSetted = true;
		}
	}
}
