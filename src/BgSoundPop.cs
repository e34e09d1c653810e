/*
 * On enable, plays the background audio source when the effect volume is above zero and stops it
 * otherwise. It does nothing while SettingData does not exist yet.
 */
using UnityEngine;

public class BgSoundPop : MonoBehaviour
{
    public AudioSource audioSource;

    void OnEnable()
    {
        if(SettingData.Instance == null) {
            return;
        }

        if(SettingData.Instance.effectVolume > 0) {
            audioSource.Play();
        }
        else {
            audioSource.Stop();
        }
    }
}
