/*
 * Tab control that enables only the selected GameObject and also returns that object from
 * GetCurrentTabObject.
 */
using UnityEngine;


public class DCTabSelect : DCTab
{
	public GameObject[] tabs;

	public override int GetTabLength ()
	{
		tabLength = tabs.Length;
		return tabLength;
	}

	public override void ActivateEntity (int num)
	{
		tabs[num].SetActive( true );
	}
	
	public override void DeactivateEntity (int num)
	{
		tabs[num].SetActive( false );
	}

	public override GameObject GetCurrentTabObject ()
	{
		if (currentTabs < 0) {
			return null;
		}
		// After TabAllActive, currentTabs is -2, which the check above turns into null.
		return tabs[currentTabs];
	}
}
