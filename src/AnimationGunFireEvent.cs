/*
 * Forwards a gun-fire animation event to the linked shotgun outfit.
 */
using UnityEngine;

public class AnimationGunFireEvent : MonoBehaviour
{
    public ShotgunCharOutfit outfit;

	public void GunFire()
    {
        outfit.GunFire();
    }
}
