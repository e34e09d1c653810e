/*
 * Rotates a target to match one of several marker transforms, tweened or at once, using local or
 * world Euler angles.
 */
using UnityEngine;

public class DCSelectRotate : DCSelect {
	
	public GameObject target;
	
	public Transform[] rotSelect;
	
	public float animTime;
	
	public iTween.EaseType easeType;
	
	public bool isLocal = true;

	public override int GetSelectLength () {
		return rotSelect.Length;
	}
	
	/// <summary>
	/// There is no range check here, so num must be a valid index into rotSelect.
	/// </summary>
	public override void ActivateSelect (int num) {
		iTween.Stop(target);
		// Any earlier tween is stopped first, so the target turns only toward this marker's Euler
		// angles.
		iTween.RotateTo(target, iTween.Hash(
				"islocal", isLocal,
				"rotation", !isLocal ? rotSelect[num].eulerAngles : rotSelect[num].localEulerAngles,
				"time", animTime,
				"easeType", easeType
				));
	}
	
	public override void ActivateSelectImmediatley (int num) {
		iTween.Stop(target);
		if(isLocal)
			target.transform.localEulerAngles = rotSelect[num].localEulerAngles;
		else
			target.transform.eulerAngles = rotSelect[num].eulerAngles;
	}
}
