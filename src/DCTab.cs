/*
 * Base for tab controls, where subclasses set tabLength in GetTabLength and show or hide entries
 * in ActivateEntity and DeactivateEntity. TabSelect activates one index and deactivates the rest,
 * and startType decides whether Awake or OnEnable selects firstTabs.
 */
using UnityEngine;

public class DCTab : MonoBehaviour
{
	public enum StartType{ DontInit, InitWithOnEnable, InitWithAwake }

	protected int currentTabs;
	public int tabLength;

	public int firstTabs;
	public StartType startType;

	public virtual int GetTabLength ()
	{
		tabLength = 0;
		return tabLength;
	}

	void Awake ()
	{
		// Runs before any selection so tabLength is filled in for TabSelect, and the base version
		// leaves it at 0.
		GetTabLength ();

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

	public void TabAllActive ()
	{
		// -2 marks the all-active state, so GetCurrentTab reports no single tab.
		currentTabs = -2;
		for (int i = 0; i < tabLength; i++) {
			ActivateEntity (i);
		}
	}

	public virtual GameObject GetCurrentTabObject ()
	{
		if (currentTabs < 0) {
			return null;
		}
		return null;
	}

	public int GetCurrentTab ()
	{
		return currentTabs;
	}

	public void TabSelect (int num)
	{
		currentTabs = num;

		// An out-of-range num still runs the loop below, where no index matches, so every entry is
		// deactivated.
		if( num < 0 || num >= tabLength )
		{
			OutOfRange();
		}

		for (int i = 0; i < tabLength; i++) {
			if (i == num) {
				ActivateEntity (i);
			} else {
				DeactivateEntity (i);
			}
		}
	}

	public virtual void OutOfRange()
	{
	}

	public virtual void ActivateEntity (int num)
	{
	}

	public virtual void DeactivateEntity (int num)
	{
	}
}
