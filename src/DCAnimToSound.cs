/*
 * Plays a named sound through DCUtility's pool-spawning sound helper.
 */
using UnityEngine;

public class DCAnimToSound : MonoBehaviour
{
	public void SoundPop(string soundName){
		DCUtility.soundPopAtOriginPoolSpawn(soundName);
	}
}
