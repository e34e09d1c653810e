/*
 * Base for components that show one of several choices. Select records the index and calls the
 * animated or immediate activation that subclasses override; enabling applies firstSelect unless
 * dontInit is set.
 */
using UnityEngine;

public class DCSelect : MonoBehaviour {
	
	public int firstSelect;
	public int selectLength;
	
	[HideInNormalInspector]
	public int currentSelect;
	
	public bool dontInit = true;
	
	/// <summary>
	/// The base version reports zero. Overrides return their own count without storing it in
	/// selectLength.
	/// </summary>
	public virtual int GetSelectLength () {
		selectLength = 0;
		return selectLength;
	}
	void Awake () {
		GetSelectLength();
	}
	
	void OnEnable () {
		if(!dontInit)
			Select(firstSelect);
	}
	
	public void Select (int num, bool isAnimation = false) {
		currentSelect = num;
		if(!isAnimation)
			ActivateSelectImmediatley(num);
		else
			ActivateSelect(num);
	}
	
	public virtual void ActivateSelect (int num) {
	
	}
	
	public virtual void ActivateSelectImmediatley (int num) {
		
		ActivateSelect(num);
		
	}
}
