/*
 * Keeps the object at a set index among its siblings, counted from the front or, with fromLast,
 * from the back. The index is applied again every frame when everyFrame is set.
 */
using UnityEngine;
using System.Collections;

public class DCSiblingControl : MonoBehaviour {
	
	public int siblingIndex;
	
	public bool fromLast;
	
	public bool everyFrame;
	
	public bool immediatly;
	
	void OnEnable () {
	}
	
	IEnumerator SetSiblingIndex ()
	{
		yield return new WaitForEndOfFrame();
		
		if(fromLast)
			transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
		else
			transform.SetSiblingIndex(siblingIndex);
	}
	
	void Update () {
		if(everyFrame)
		{
			if(fromLast)
				transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
			else
				transform.SetSiblingIndex(siblingIndex);
		}
	}
}
