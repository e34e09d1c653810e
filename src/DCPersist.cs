/*
 * Keeps the object across scene loads. It is destroyed instead when StartFlag.isStart is false and
 * killInNotStartScene is set, or when tag deduplication is on and another object has its tag.
 */
using UnityEngine;

public class DCPersist : MonoBehaviour {
	
	public bool killInNotStartScene = false;
	
	public bool removeThisIfSameTagExist = false;
	
	void Awake () {
		if(!StartFlag.isStart && killInNotStartScene)
		{
			Destroy(gameObject);
			return;
		}
		
		if(removeThisIfSameTagExist)
		{
			GameObject[] pObjs = GameObject.FindGameObjectsWithTag(this.tag);
			// The search includes this object, so more than one hit means another object already
			// has the tag.
			if(pObjs != null && pObjs.Length > 1)
			{
				Destroy(this.gameObject);
			}
		}
		DontDestroyOnLoad(gameObject);
	}
}
