/*
 * Steps a DCTabSelect through its tabs by sampling a curve from the time of enabling, and calls
 * TabSelect only when the tab changes.
 */
using UnityEngine;

public class DCObjSeqAnim : MonoBehaviour {
	
	public DCTabSelect objSeq;
	
	public AnimationCurve animCurve;
	
	float startTime = 0;
	
	int oldTab = -1;
			
	void OnEnable () {
		oldTab = -1;
		startTime = Time.time;
	}
	
	void Update () {
		float val = animCurve.Evaluate(Time.time - startTime);
		
		// The curve value scales across the tabs and is clamped, so 0.5 with 4 tabs gives tab 2
		// and 1.0 gives tab 3.
		int nowTab = Mathf.Clamp(Mathf.FloorToInt(val * objSeq.tabLength), 0, objSeq.tabLength - 1);
		
		if(oldTab != nowTab)
		{
			objSeq.TabSelect(nowTab);
			
			oldTab = nowTab;
		}
	}
}
