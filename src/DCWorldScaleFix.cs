using UnityEngine;

[AddComponentMenu("ValtaLix/anim/World scaleFix")]
public class DCWorldScaleFix : MonoBehaviour {
	private Vector3 worldScale;
	private Transform myTransform;
	
	[Range(0f, 0.002f)]
	public float tolerence = 0.001f;
	
	void Awake() {
		myTransform = transform;
		worldScale = myTransform.lossyScale;
	}
	
	void Update() {
		if (Vector3.Distance(worldScale, myTransform.lossyScale) > tolerence) {
			// Scales each axis by stored over current world scale. For example, a parent doubled
			// makes lossy 2 against a stored 1, so localScale halves.
			myTransform.localScale = new Vector3(myTransform.localScale.x * (worldScale.x / myTransform.lossyScale.x),
													myTransform.localScale.y * (worldScale.y / myTransform.lossyScale.y),
													myTransform.localScale.z * (worldScale.z / myTransform.lossyScale.z));
		}
	}
}
