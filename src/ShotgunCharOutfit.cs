/*
 * Dresses the character for the shotgun game from the user's equipped shotgun and bullet.
 * UpdateOutfit fills the gun body and barrel points with the shotgun's two playable prefabs and
 * caches the "firePoint" child of the barrel. When useBullet is set, it also fills the two in-gun
 * bullet points and the two placed bullet points with the bullet prefab. It then hides all four
 * bullet points before calling the base outfit update. GunFire depends on the firePoint cached by
 * UpdateOutfit, so it needs a shotgun equipped and UpdateOutfit run first. SetBulletDisplay and
 * PopOutBullet then show or spawn bullets at those points.
 */
using UnityEngine;

public class ShotgunCharOutfit : CharOutfit
{
	public Transform gunBodyPoint;
	public Transform gunBarrelPoint;

    public bool      useBullet;
	public Transform gunBulletPoint1;
	public Transform gunBulletPoint2;
    public Transform placeBulletPoint1;
    public Transform placeBulletPoint2;
    public GameObject  popOutBulletPrefab;

    public GameObject gunFireFxPrefab;

    /// <summary>
    /// This is set only when a shotgun is equipped, by searching the barrel instance for a child
    /// named "firePoint".
    /// </summary>
    private Transform firePoint;

	public override void UpdateOutfit()
	{
		var userData = DataClass.Instance.userData;
		string gunName = userData.GetEquippedItemOf(DCItemType.Shotgun);
		string bulletName = userData.GetEquippedItemOf(DCItemType.Bullet);

		if (!string.IsNullOrEmpty(gunName))
		{
			var gunPrefab = Resources.Load<GameObject>(ItemStatic.dict[gunName].playablePrefabPath);
            gunBodyPoint.FillObject(gunPrefab);
            // The second prefab is loaded into the barrel point, and that new instance is the one
            // searched for the fire point.
            gunPrefab = Resources.Load<GameObject>(ItemStatic.dict[gunName].playablePrefab2Path);
            firePoint = gunBarrelPoint.FillObject(gunPrefab).Find("firePoint");
		}

        // Bullet models are loaded only when this outfit uses bullets and a bullet item is
        // equipped.
        if (!string.IsNullOrEmpty(bulletName) && useBullet)
		{
			gunBulletPoint1.FillObject(Resources.Load<GameObject>(ItemStatic.dict[bulletName].playablePrefabPath));
			gunBulletPoint2.FillObject(Resources.Load<GameObject>(ItemStatic.dict[bulletName].playablePrefabPath));
			placeBulletPoint1.FillObject(Resources.Load<GameObject>(ItemStatic.dict[bulletName].playablePrefabPath));
			placeBulletPoint2.FillObject(Resources.Load<GameObject>(ItemStatic.dict[bulletName].playablePrefabPath));
		}

        // After loading, all four bullet points start hidden, or nothing changes when useBullet is
        // false.
        SetBulletDisplay(-1);

		base.UpdateOutfit();
	}

    public void GunFire()
    {
        DCUtility.soundPopAtOrigin("skeetShot", false);
        // The fire effect spawns at the position and rotation of the cached fire point.
        Instantiate(gunFireFxPrefab, firePoint.position, firePoint.rotation);
    }

    public void SoundPop(string soundName)
    {
        DCUtility .soundPopAtOrigin(soundName, false);
    }

    public void PopOutBullet()
    {
        // One bullet object is spawned at each placed bullet point.
        Instantiate(popOutBulletPrefab, placeBulletPoint1.position, placeBulletPoint1.rotation);
        Instantiate(popOutBulletPrefab, placeBulletPoint2.position, placeBulletPoint2.rotation);
    }

    /// <summary>
    /// Sets which bullet points are visible: 0 shows both bullets in the gun, 1 and 2 each show one
    /// gun bullet with placed point 1, and 3 shows both placed points. Any other value, such as -1,
    /// hides all four.
    /// </summary>
    public void SetBulletDisplay(int num)
    {
        if (!useBullet) return;

        switch (num)
        {
        case 0:
            gunBulletPoint1 .gameObject.SetActive(true);
            gunBulletPoint2 .gameObject.SetActive(true);
            placeBulletPoint1.gameObject.SetActive(false);
            placeBulletPoint2.gameObject.SetActive(false);
            break;

        case 1:
            gunBulletPoint1 .gameObject.SetActive(false);
            gunBulletPoint2 .gameObject.SetActive(true);
            placeBulletPoint1.gameObject.SetActive(true);
            placeBulletPoint2.gameObject.SetActive(false);
            break;
            
        case 2:
            gunBulletPoint1 .gameObject.SetActive(true);
            gunBulletPoint2 .gameObject.SetActive(false);
            placeBulletPoint1.gameObject.SetActive(true);
            placeBulletPoint2.gameObject.SetActive(false);
            break;
            
        case 3:
            gunBulletPoint1 .gameObject.SetActive(false);
            gunBulletPoint2 .gameObject.SetActive(false);
            placeBulletPoint1.gameObject.SetActive(true);
            placeBulletPoint2.gameObject.SetActive(true);
            break;

            default:
            gunBulletPoint1 .gameObject.SetActive(false);
            gunBulletPoint2 .gameObject.SetActive(false);
            placeBulletPoint1.gameObject.SetActive(false);
            placeBulletPoint2.gameObject.SetActive(false);
            break;
        }
    }

}
