/*
 * Rebuilds the held airgun from the user's equipped items. The body prefab fills gunBodyPoint, and
 * the scope prefab fills scopePoint, with its camera and ScopeAimTime stored in gameData. Then the
 * base outfit update runs.
 */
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
		string gunBodyId = userData.GetEquippedItemOf(DCItemType.Airgun);
		string scopeId = userData.GetEquippedItemOf(DCItemType.Scope);
		if (!string.IsNullOrEmpty(gunBodyId))
		{
			GameObject gunBodyPrefab = Resources.Load<GameObject>(ItemStatic.dict[gunBodyId].playablePrefabPath);
			this.gunBodyPoint.FillObject(gunBodyPrefab, false);
		}
		// The scope is skipped when the stage type is 1, unless the game is a vsGame. An empty
		// item id skips either part.
		if (!string.IsNullOrEmpty(scopeId) && (DataClass.Instance.GetStageType() != 1 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame))
		{
			GameObject scopePrefab = Resources.Load<GameObject>(ItemStatic.dict[scopeId].playablePrefabPath);
			Transform scope = this.scopePoint.FillObject(scopePrefab, false);
			DataClass.Instance.gameData.scopeCam = scope.GetComponentInChildren<Camera>();
			DataClass.Instance.gameData.scopeTime = scope.GetComponentInChildren<ScopeAimTime>();
		}
		base.UpdateOutfit();
	}

	public Transform gunBodyPoint;

	public Transform scopePoint;
}
