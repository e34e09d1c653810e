/*
 * Moves a target once, after a delay from enabling, to a random local position inside the min/max
 * box, using iTween at a set speed. The local position and rotation cached in Awake are restored
 * on each enable, and any running tween stops on disable.
 */
using UnityEngine;

public class DCRandomMoveToPoint : MonoBehaviour {
	
	public GameObject target;
	
	public Vector3 minRange;
	public Vector3 maxRange;
	
	public float speed;
	public iTween.EaseType easetype;
	
	public float startDelay;
	float startTime = 0;
	
	Vector3 posCache;
	Quaternion rotCache;
		
	void Awake () {
		if(target == null)
			target = gameObject;
		
		posCache = target.transform.localPosition;
		rotCache = target.transform.localRotation;
	}
	
	void OnEnable () {
		Init();
		
		startTime = Time.time;
	}
	
	void Init () {
		target.transform.localPosition = posCache;
		target.transform.localRotation = rotCache;
	}
	
	void OnDisable () {
		iTween.Stop(target);
	}
	
	void StartMove () {
		iTween.MoveTo(target, iTween.Hash("islocal", true, "position", new Vector3(Random.Range(minRange.x, maxRange.x),
																					 Random.Range(minRange.y, maxRange.y),
																					 Random.Range(minRange.z, maxRange.z)),
										  "speed", speed,
						  				  "easetype", easetype));
	}
	
	void Update () {
		// Setting startTime to -1 makes the move fire once per enable, and OnEnable re-arms it.
		if(startTime >= 0 && Time.time > startTime + startDelay)
		{
			startTime = -1;
			StartMove();
		}
	}
}
