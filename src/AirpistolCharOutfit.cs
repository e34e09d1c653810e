/*
 * Dresses the air pistol character from user data, putting the equipped gun body and goggles into
 * their attach points. Each item's prefab is loaded from Resources through its path in ItemStatic,
 * and then the base outfit update runs.
 */
using UnityEngine;

public class AirpistolCharOutfit : CharOutfit
{
    public Transform gunBodyPoint;
    public Transform gogglePoint;

    public override void UpdateOutfit()
    {
        UserData userData = DataClass.Instance.userData;
        string gunBodyId = userData.GetEquippedItemOf(DCItemType.Airpistol);
        string gogglesId = userData.GetEquippedItemOf(DCItemType.Goggle);

        if (!string.IsNullOrEmpty(gunBodyId)) {
            GameObject gunBodyPrefab = Resources.Load<GameObject>(ItemStatic.dict[gunBodyId].playablePrefabPath);
            gunBodyPoint.FillObject(gunBodyPrefab, false);
        }
        // Goggles are optional: they are skipped when none are equipped or when this character has
        // no goggle point.
        if (!string.IsNullOrEmpty(gogglesId) && gogglePoint != null) {
            GameObject gogglePrefab = Resources.Load<GameObject>(ItemStatic.dict[gogglesId].playablePrefabPath);
            gogglePoint.FillObject(gogglePrefab, false);
        }

        base.UpdateOutfit();
    }

    public void SoundPop(string soundName)
    {
        DCUtility.soundPopAtOrigin(soundName, false);
    }
}
