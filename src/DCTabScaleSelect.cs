/*
 * Tab control that scales the selected object to activateScle and the others to deactivateScale,
 * either instantly or with a 0.1 second iTween.
 */
using UnityEngine;


public class DCTabScaleSelect : DCTab
{
	public GameObject[] tabs;

	public Vector3 activateScle;
	public Vector3 deactivateScale;

	public bool animateSelect;

	public override int GetTabLength ()
	{
		tabLength = tabs.Length;
		return tabLength;
	}
	
	public override void ActivateEntity (int num)
	{
		if( animateSelect )
		{
			// Stops any running tween on this object so a rapid reselect does not leave an older
			// scale animation running.
			iTween.Stop(tabs[num]);
			iTween.ScaleTo( tabs[num], iTween.Hash( "scale", activateScle, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine ) );
		}
		else
		{
			tabs[num].transform.localScale = activateScle;
		}
	}
	
	public override void DeactivateEntity (int num)
	{
		if( animateSelect )
		{
			iTween.Stop(tabs[num]);
			iTween.ScaleTo( tabs[num], iTween.Hash( "scale", deactivateScale, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine ) );
		}
		else
		{
			tabs[num].transform.localScale = deactivateScale;
		}
	}
}
