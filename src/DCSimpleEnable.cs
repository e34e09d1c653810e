/*
 * On enable, disable or both, applies one action to two kinds of targets: named objects go through
 * GameObjectProvider startup or quit, and listed objects are set active or inactive. enableTarget
 * chooses the direction for both.
 */
using UnityEngine;

public class DCSimpleEnable : MonoBehaviour {
	
	public GameObject[] targetList;
	public string[] targetString;
	
	public bool onDiableExec = false;
	public bool onEnableExec = true;
	
	public bool enableTarget = true;//false : kill
	
	void OnEnable () {
		if(!onEnableExec) return;
		
		// Named targets are handled before listed ones, and startup is given no argument.
		for(int i = 0; i < targetString.Length; i++)
		{
			if(enableTarget)
				GameObjectProvider.Instance.StartupObject(targetString[i], null);
			else
				GameObjectProvider.Instance.QuitObject(targetString[i]);
		}
		
		for(int i = 0; i < targetList.Length; i++)
			targetList[i].SetActive(enableTarget);
	}
	
	void OnDisable () {
		if(!onDiableExec) return;
		
		for(int i = 0; i < targetString.Length; i++)
		{
			if(enableTarget)
				GameObjectProvider.Instance.StartupObject(targetString[i], null);
			else
				GameObjectProvider.Instance.QuitObject(targetString[i]);
		}

		for(int i = 0; i < targetList.Length; i++)
			targetList[i].SetActive(enableTarget);
	}
}
