/*
 * Tab control that shows the selected sprite on one targetImage and can resize it to native size,
 * while deselection does nothing.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCTabImageAssign : DCTab
{
	public Sprite[] tabs;

	public Image targetImage;

	public bool makeNativeSize;

	public override int GetTabLength ()
	{
		tabLength = tabs.Length;
		return tabLength;
	}

	public override void ActivateEntity (int num)
	{
		targetImage.sprite = tabs[num];
		if( makeNativeSize ) targetImage.SetNativeSize();
	}
	
	public override void DeactivateEntity (int num)
	{
	}
}
