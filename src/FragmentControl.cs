/*
 * Plays a one-shot shatter effect. Awake caches each child fragment's starting pose. Every enable
 * restores those poses, blasts the fragments from exploPoint with randomized force and spin, and
 * gives each a random expiry time. Update counts fragments past their expiry and destroys the
 * whole object once all have expired.
 */
using UnityEngine;

public class FragmentControl : MonoBehaviour {
	public Transform exploPoint;
	public Transform fragmentAnchor;

	public float life;		//Disappear time;
	public float lifeVariable;

	float[] lifeArray;
	GameObject[] fragmentObjectArray;

	Vector3[] fragmentObjectPos;
	Vector3[] fragmentObjectRot;

	float fragmentCount;
	float startTime;

	public float exploPower = 500f;
	public float exploPowerVariable = 100f;

	public float torqueSpeed = 200f;

	public string breakSound;

	bool isActive = false;

	void Awake()
	{
		isActive = false;
		fragmentCount = fragmentAnchor.childCount;
		lifeArray = new float[fragmentAnchor.childCount];
		fragmentObjectArray = new GameObject[fragmentAnchor.childCount];
		fragmentObjectPos = new Vector3[fragmentAnchor.childCount];
		fragmentObjectRot = new Vector3[fragmentAnchor.childCount];
		int i = 0;
		foreach (Transform tr in fragmentAnchor) {
			// This value is overwritten in OnEnable; here it only sizes and fills the array.
			lifeArray[i] = Random.Range (life - lifeVariable / 2f, life + lifeVariable / 2f) + startTime ;
			fragmentObjectArray [i] = tr.gameObject;
			fragmentObjectPos [i] = tr.localPosition;
			fragmentObjectRot [i] = tr.localEulerAngles;
			tr.GetComponent<Rigidbody>().isKinematic = true;
			i++;
		}
	}
		
	void OnEnable() {

		enabled = true;
		isActive = true;
		startTime = Time.time;
		fragmentCount = fragmentAnchor.childCount;

		int i = 0;
		foreach (Transform tr in fragmentAnchor) {
			tr.localPosition = fragmentObjectPos [i];
			tr.localEulerAngles = fragmentObjectRot [i];
			// Expiry is the enable time plus a lifetime spread evenly around life. With life 3 and
			// lifeVariable 1, a fragment expires 2.5–3.5 seconds after enabling.
			lifeArray[i] = Random.Range (life - lifeVariable / 2f, life + lifeVariable / 2f) + startTime ;
			tr.GetComponent<Rigidbody>().isKinematic = false;
			tr.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// Force is randomized around exploPower by ±exploPowerVariable/2 and applied from
			// exploPoint with a radius of 10.
			tr.GetComponent<Rigidbody>().AddExplosionForce (Random.Range(exploPower - exploPowerVariable / 2f, exploPower + exploPowerVariable / 2f), exploPoint.position, 10.0f); 
			tr.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed));
			i++;
		}

		DCUtility.soundPop (gameObject, breakSound, false);
	}

	void Update() {
		for(int i=0; i<lifeArray.Length; i++) {
			
			// An expired entry is set to -1 so it is counted only once.
			if(lifeArray[i] > 0 && Time.time > lifeArray [i]) {
				lifeArray[i] = -1f;
				fragmentCount--;
			}
		}

		if(fragmentCount <= 0) {
			Quit ();
		}
	}

	void Quit() {
		Destroy (gameObject);
	}
}
