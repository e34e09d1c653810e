using UnityEngine;

public class AirgunCharOutfit : CharOutfit
{
	public void SoundPop(string soundName)
	{
		DCUtility.soundPopAtOrigin(soundName, false);
	}

	public override void UpdateOutfit()
	{
		UserData userData = DataClass.Instance.userData;
		string equippedItemOf = userData.GetEquippedItemOf(DCItemType.Airgun);
		string equippedItemOf2 = userData.GetEquippedItemOf(DCItemType.Scope);
		if (!string.IsNullOrEmpty(equippedItemOf))
		{
			GameObject obj = Resources.Load<GameObject>(ItemStatic.dict[equippedItemOf].playablePrefabPath);
			this.gunBodyPoint.FillObject(obj, false);
		}
		// The scope fits only when the stage type is not 1, or in a vsGame.
		if (!string.IsNullOrEmpty(equippedItemOf2) && (DataClass.Instance.GetStageType() != 1 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame))
		{
			GameObject obj2 = Resources.Load<GameObject>(ItemStatic.dict[equippedItemOf2].playablePrefabPath);
			Transform transform = this.scopePoint.FillObject(obj2, false);
			// Scope camera and aim timer are read from the new scope for other code to use.
			DataClass.Instance.gameData.scopeCam = transform.GetComponentInChildren<Camera>();
			DataClass.Instance.gameData.scopeTime = transform.GetComponentInChildren<ScopeAimTime>();
		}
		// The base update runs after gun and scope are placed.
		base.UpdateOutfit();
	}

	public Transform gunBodyPoint;

	public Transform scopePoint;
}
