/*
 * When the sound ends, despawns this object to the audio pool instead of destroying it.
 */
using UnityEngine;

public class DCAudioControlPoolSpawner : DCAudioControl
{
	public override void WaitAndSoundEnd(){
		PoolManagerUtility.Despawn("audio",transform);
	}
}
