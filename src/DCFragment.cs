/*
 * Blows apart the child rigidbodies of fragmentAnchor each time the object is enabled, and hides
 * each child once its random lifetime ends. Awake records each child's local pose and makes it
 * kinematic. OnEnable restores the poses, picks new expiry times, and applies explosion force and
 * random spin. Update pushes the fragments with a steady force and counts down the expired ones.
 * Every child needs a Rigidbody, and the arrays are sized from the child count in Awake.
 */
using UnityEngine;

public class DCFragment : MonoBehaviour {

	public bool isActive = false;

	public Transform exploPoint;
	public Transform fragmentAnchor;
	public float exploPower = 500;
	public float exploPowerVariable = 100;
	public float torqueSpeed = 200;
	public Vector3 force;
	
	public float life;
	public float lifeVariable;
	
	float[] lifeArray;

	GameObject[] fragmentObjectArray;
	Vector3[] fragmentObjectPos;
	Vector3[] fragmentObjectRot;

	float fragmentCount = 0;
	
	float startTime;

	void Awake () 
	{
		isActive = false;

		if(fragmentAnchor == null)
			fragmentAnchor = transform;
		
		fragmentCount = fragmentAnchor.childCount;
		lifeArray = new float[fragmentAnchor.childCount];
		fragmentObjectArray = new GameObject[fragmentAnchor.childCount];
		fragmentObjectPos = new Vector3[fragmentAnchor.childCount];
		fragmentObjectRot = new Vector3[fragmentAnchor.childCount];
		
		int count = 0;
		foreach(Transform tr in fragmentAnchor)
		{
			// startTime is still 0 here, and OnEnable replaces these times anyway.
			lifeArray[count] = Random.Range(life - (lifeVariable / 2), life + (lifeVariable / 2)) + startTime;
			fragmentObjectArray[count] = tr.gameObject;
			fragmentObjectPos[count] = tr.localPosition;
			fragmentObjectRot[count] = tr.localEulerAngles;
			
			tr.GetComponent<Rigidbody>().isKinematic = true;

			count++;
		}
	}

	void OnEnable()
	{
		isActive = true;

		startTime = Time.time;
				
		fragmentCount = fragmentAnchor.childCount;
		
		int count = 0;
		
		foreach(GameObject obj in fragmentObjectArray)
		{
			obj.SetActive(true);
		}
		
		foreach(Transform tr in fragmentAnchor)
		{
			tr.localPosition = fragmentObjectPos[count];
			tr.localEulerAngles = fragmentObjectRot[count];
			
			// Stores an absolute time. Example: life 3, lifeVariable 1, enabled at t=10 gives an
			// expiry between 12.5 and 13.5.
			lifeArray[count] = Random.Range(life - (lifeVariable / 2), life + (lifeVariable / 2)) + startTime;

			tr.GetComponent<Rigidbody>().isKinematic = false;
			tr.GetComponent<Rigidbody>().velocity = Vector3.zero;
			
			// Explosion radius is 10, centred on exploPoint when set, else this object.
			tr.GetComponent<Rigidbody>().AddExplosionForce(Random.Range(exploPower - (exploPowerVariable / 2), exploPower + (exploPowerVariable / 2)), exploPoint == null ? transform.position : exploPoint.position, 10);
			tr.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed));
			
			count++;
		}
	}
	
	void Update () 
	{
		for(int i = 0; i < lifeArray.Length; i++)
		{
			// At 50 fps, smoothDeltaTime*50 is about 1, so force is added roughly as given each
			// frame. Fragments that are already hidden get it too.
			fragmentObjectArray[i].GetComponent<Rigidbody>().AddForce(force * Time.smoothDeltaTime * 50);

			if(lifeArray[i] > 0 && Time.time > lifeArray[i])
			{
				fragmentObjectArray[i].SetActive(false);
				// Setting -1 stops the check above, so each fragment lowers fragmentCount only
				// once.
				lifeArray[i] = -1;
				fragmentCount--;
			}
		}
		
		if(fragmentCount <= 0)
		{
			quit();
		}
	}

	void quit()
	{
	}
}
