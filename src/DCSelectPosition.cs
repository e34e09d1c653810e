/*
 * Moves a target to one of several marker transforms in local or world space; an index outside the
 * marker array hides the target instead.
 */
using UnityEngine;

public class DCSelectPosition : DCSelect {
	
	public GameObject target;
	
	public Transform[] posSelect;
	
	public float animTime;
	
	public iTween.EaseType easeType;
	
	public bool isLocal = true;

	public override int GetSelectLength () {
		return posSelect.Length;
	}
	
	public override void ActivateSelect (int num) {
		if(num < 0 || num >= posSelect.Length)
		{
			target.SetActive(false);
			return;
		}
		
		// A target that was hidden is shown and placed directly; only a visible target is tweened
		// to the marker.
		if(!target.activeSelf)
		{
			target.SetActive(true);
			if(isLocal)
				target.transform.localPosition = posSelect[num].localPosition;
			else
				target.transform.position = posSelect[num].position;
		}
		else
		{
			// Stops any running tween first so the new selection replaces it instead of running
			// alongside it.
			iTween.Stop(target);
			iTween.MoveTo(target, iTween.Hash(
				"islocal", isLocal,
				"position", !isLocal ? posSelect[num].position : posSelect[num].localPosition,
				"time", animTime,
				"easeType", easeType
				));
		}
	}
	
	public override void ActivateSelectImmediatley (int num) {
		if(num < 0 || num >= posSelect.Length) target.SetActive(false);
		else
		{
			target.SetActive(true);
			// Cancels a running tween so it can't pull the target away from the position set here.
			iTween.Stop(target);
			if(isLocal) target.transform.localPosition = posSelect[num].localPosition;
			else target.transform.position = posSelect[num].position;
		}
	}
}
