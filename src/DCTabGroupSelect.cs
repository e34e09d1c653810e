/*
 * Sends the same index to every DCTab in tabGroup so they all switch together, and startType
 * decides whether Awake or OnEnable selects firstTabs.
 */
using UnityEngine;


public class DCTabGroupSelect : MonoBehaviour
{
	public enum StartType{ DontInit, InitWithOnEnable, InitWithAwake }

	public DCTab[] tabGroup;
	public int firstTabs;
	public StartType startType;

	void Awake ()
	{
		if (startType == StartType.InitWithAwake) {
			TabSelect (firstTabs);
		}
	}
	
	void OnEnable ()
	{
		if (startType == StartType.InitWithOnEnable) {
			TabSelect (firstTabs);
		}
	}

	public void TabSelect (int num)
	{
		// A group with fewer entries than num treats it as out of range and deactivates all its
		// entries.
		for (int i = 0; i < tabGroup.Length; i++) {
			tabGroup[i].TabSelect (num);
		}
	}
}
