/*
 * Ends the object destroyTime seconds after enabling or Init, in scaled or unscaled time, by
 * deactivating it or asking GameObjectProvider to kill it.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/simple Destroy")]
public class DCSimpleDestroy : MonoBehaviour {
	
	public float destroyTime;
	
	public bool disableObject = false;
	
	public bool ignoreTimeScale = false;
	
	float startTime;
	
	bool isCompleted = false;
	
	public void Quit () {
		if(disableObject)
			gameObject.SetActive(false);
		else
			GameObjectProvider.Instance.KillObject(gameObject);
	}
	
	/// <summary>
	/// Sets the timer options from code and restarts the timer; it doesn't activate the object.
	/// </summary>
	public void Init (float _destroyTime, bool _disableObject, bool _ignoreTimeScale) {
		destroyTime = _destroyTime;
		disableObject = _disableObject;
		ignoreTimeScale = _ignoreTimeScale;
		isCompleted = false;
		
		startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
	}
	
	void OnEnable () {
		isCompleted = false;
		startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
	}

	void Update () {
		if(!isCompleted)
		{
			// Uses a strict comparison, so destroyTime 0 ends the object on the first Update after
			// any time has passed.
			if((ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) - startTime > destroyTime)
			{
				isCompleted = true;
				Quit ();
			}
		}
	}
}
