/*
 * Plays a sound when the watched particle system gains or loses particles between frames: the born
 * sound when the count rises, the death sound when it falls. Only one sound plays per frame,
 * however many particles changed.
 */
using UnityEngine;

public class SubEmitterSoundPop : MonoBehaviour {

	public ParticleSystem ptc;
	public string bornSoundName;
	public float volume = 1f;
	public float volumeRandomRange = 0;
	public float pitch = 1f;
	public float pitchRandomRange = 0;
	public string deathSoundName;
	public float volume2 = 1f;
	public float volumeRandomRange2 = 0;
	public float pitch2 = 1f;
	public float pitchRandomRange2 = 0;

	int _numberOfParticles;

	void OnEnable()
	{
		_numberOfParticles = 0;
	}

	void Update()
	{
		int currentCount = ptc.particleCount;
		if(currentCount < _numberOfParticles) {

			if(!string.IsNullOrEmpty(deathSoundName)) {
				// Pitch and volume are a base value plus a random offset, e.g. pitch2 1 with
				// pitchRandomRange2 0.1 gives a pitch from 0.9 to 1.1.
				DCUtility.soundPopAtOrigin(deathSoundName, Random.Range(-pitchRandomRange2, pitchRandomRange2) + pitch2, Random.Range(-volumeRandomRange2, volumeRandomRange2) + volume2);
			}

		} else if(currentCount > _numberOfParticles) {
			if(!string.IsNullOrEmpty(bornSoundName)) {
				DCUtility.soundPopAtOrigin(bornSoundName, Random.Range(-pitchRandomRange, pitchRandomRange) + pitch, Random.Range(-volumeRandomRange, volumeRandomRange) + volume);
			}
		}
		
		_numberOfParticles = currentCount;
	}
}
