/*
 * Tweens the object's local rotation toward random offsets around the rotation cached in Awake,
 * starting over from that rotation on each enable. With loop set, iTween's oncomplete callback
 * EndRot starts the next tween.
 */
using UnityEngine;

public class DCRandomRotAnim : MonoBehaviour {
		
	Vector3 rotCache;
	
	public float range;
	
	public float speed;
	
	public bool x;
	public bool y;
	public bool z;
	
	public iTween.EaseType easetype;
	
	public bool loop;
	
	void Awake ()
	{
		rotCache = transform.localEulerAngles;
	}
	
	void OnEnable () {
		transform.localEulerAngles = rotCache;
		RotAnim();
	}
	
	void OnDisable () {
		iTween.Stop(gameObject);
	}
	
	/// <summary>
	/// Each selected axis gets an offset in [-range, range], so range 10 gives -10 to 10 degrees;
	/// unselected axes keep the cached angle.
	/// </summary>
	Vector3 GetRandRot () {
		return rotCache + new Vector3(x ? Random.Range(-range, range) : 0,
									  y ? Random.Range(-range, range) : 0,
									  z ? Random.Range(-range, range) : 0);
	}
	
	void RotAnim()
	{
		iTween.RotateTo(gameObject,
						iTween.Hash("movetopath", false,
						 		 	"islocal", true,
								    "speed", speed,
						  		    "easetype", easetype,
						  		    "rotation", GetRandRot(),
						  		    "oncomplete", "EndRot"));
	}
	
	void EndRot()
	{
		if(loop)
			RotAnim();
	}
}
