/*
 * Sets the Rigidbody's drag and angular drag to initial values on enable. It switches them once to
 * second values when the position on every selected axis is within tolerance of its target. A
 * negative value leaves that drag unchanged.
 */
using UnityEngine;

public class DCAddDrag : MonoBehaviour
{
	public float initDrag = 0;
	public float initAngularDrag = 0;
	public float drag = 0;
	public float angularDrag = 0;
	public bool isLocal=false;
	public bool useX=false,useY=false,useZ=false;
	public float posX=0,posY=0,posZ=0,tolerance=0;
	bool isSetted=false;


	void OnEnable ()
	{
		if (initDrag >= 0)
						GetComponent<Rigidbody> ().drag = initDrag;
		if (initAngularDrag >= 0)
						GetComponent<Rigidbody> ().angularDrag = initAngularDrag;
		// With no axis selected the switch is marked done at once, so only the initial values
		// apply.
		isSetted = (!useX && !useY && !useZ);
	}
	void Update ()
	{
		if(isSetted)
			return;
		float x,y,z;
		if(isLocal){
			x=transform.localPosition.x;
			y=transform.localPosition.y;
			z=transform.localPosition.z;
		}else{
			x=transform.position.x;
			y=transform.position.y;
			z=transform.position.z;
		}

		// The comparison is strict, so a tolerance of 0 never matches.
		if((!useX || Mathf.Abs(x-posX)<tolerance) && (!useY || Mathf.Abs(y-posY)<tolerance) && (!useZ || Mathf.Abs(z-posZ)<tolerance)){
			
			if (drag >= 0)
				GetComponent<Rigidbody> ().drag = drag;
			if(angularDrag>=0)
				GetComponent<Rigidbody>().angularDrag=angularDrag;
			isSetted=true;
		}
	}

	
}
