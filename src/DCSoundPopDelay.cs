/*
 * Plays soundName on enable unless any instance of this class played one less than delayTime
 * earlier.
 */
using UnityEngine;



public class DCSoundPopDelay : MonoBehaviour
{
	public string soundName;

	public float delayTime;

	static float popTime = 0;

	void OnEnable ()
	{
		if( DCUtility.GetMSTime() - popTime < delayTime )
		{
			return;
		}
		popTime = DCUtility.GetMSTime();

		DCUtility.soundPopAtOrigin( soundName, false );


	}


}
