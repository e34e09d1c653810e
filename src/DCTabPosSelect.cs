/*
 * Tab control that moves one selectObj marker onto the selected tab's position plus posOffset, in
 * world or local coordinates. The move is either instant or a 0.1 second iTween, and an
 * out-of-range selection hides the marker.
 */
using UnityEngine;


public class DCTabPosSelect : DCTab
{
	public GameObject[] tabs;

	public GameObject selectObj;

	public Vector3 posOffset;

	public bool animateSelect;

	public bool isWorldCood;

	public override int GetTabLength ()
	{
		tabLength = tabs.Length;
		return tabLength;
	}

	public override void OutOfRange()
	{
		selectObj.SetActive( false );
	}
	
	public override void ActivateEntity (int num)
	{
		selectObj.SetActive( true );
		if( isWorldCood )
		{
			if( animateSelect )
			{
				// Stopping first keeps an earlier move from competing with the new one when tabs
				// change quickly.
				iTween.Stop(selectObj);
				iTween.MoveTo( selectObj, iTween.Hash( "isLocal", false, "position", tabs[num].transform.position+posOffset, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine ) );
			}
			else
			{
				selectObj.transform.position = tabs[num].transform.position+posOffset;
			}
		}
		else
		{
			if( animateSelect )
			{
				iTween.Stop(selectObj);
				// Local mode copies the tab's localPosition, so the marker lines up only when it
				// shares the tab's parent space.
				iTween.MoveTo( selectObj, iTween.Hash( "isLocal", true, "position", tabs[num].transform.localPosition+posOffset, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine ) );
			}
			else
			{
				selectObj.transform.localPosition = tabs[num].transform.localPosition+posOffset;
			}
		}
	}
	
	public override void DeactivateEntity (int num)
	{
	}
}
