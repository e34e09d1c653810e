/*
 * Each frame compares one position coordinate with offset. Past it in the chosen direction, the
 * rotation becomes the one from Awake plus 180 degrees on one axis; otherwise it goes back to that
 * rotation. Since the rotation is rewritten every frame, any other rotation change is lost.
 */
using UnityEngine;

public class DCFlipObject : MonoBehaviour {

	public VectorAxis flipAxis;
	public VectorAxis testAxis;
	public float offset;
	/// <summary>
	/// True flips when the coordinate is greater than offset, false when it is less; an equal value
	/// never flips.
	/// </summary>
	public bool isGreater;
	
	Transform myTransform;
	Vector3 originalRot;
	
	public enum VectorAxis {
		X,            Y,            Z
	}
	
	void Awake () {
		myTransform = transform;
		originalRot = transform.eulerAngles;
	}
	
	void Update() {
		bool check = false;
		
		switch(testAxis)
		{
		case VectorAxis.X:
			if((myTransform.position.x > offset && isGreater) || (myTransform.position.x < offset && !isGreater))
				check = true;

			break;
		case VectorAxis.Y:
			if((myTransform.position.y > offset && isGreater) || (myTransform.position.y < offset && !isGreater))
				check = true;
			
			break;
		case VectorAxis.Z:
			if((myTransform.position.z > offset && isGreater) || (myTransform.position.z < offset && !isGreater))
				check = true;
			
			break;	
		}
		
		
		// Example: testAxis Y, offset 0, isGreater true, flipAxis Z. At y=2 the rotation is
		// originalRot+(0,0,180); at y=0 or y=-1 it is originalRot.
		if(check)
		{
			switch(flipAxis)
			{
			case VectorAxis.X:
				transform.eulerAngles = originalRot + new Vector3(180, 0, 0);
				break;
			case VectorAxis.Y:
				transform.eulerAngles = originalRot + new Vector3(0, 180, 0);
				break;
			case VectorAxis.Z:
				transform.eulerAngles = originalRot + new Vector3(0, 0, 180);
				break;	
			}
		}
		else
		{
			transform.eulerAngles = originalRot;
		}
	}
}
