/*
 * Holds the serializable state of one match (mode, stage, scoreboards, boosts and scene
 * references) and notifies listeners through DCAction callbacks when certain values change.
 * SetupScoreList must run before any score method, because SetPlayerScore, SetRivalScore and the
 * Get queries index scoreboardList directly. In that list, entry 0 is the player and higher
 * entries are rivals. The property setters and SetBoostLevel store a value, clamping some of them,
 * and then fire the matching callback with the stored value. In vs games, score updates also
 * refresh HUD objects that are looked up by name through GameObjectProvider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameData
{
	public enum GameType
	{
		singleGame,
		vsGame
	}

	public enum GameState
	{
		Ready,
		Play,
		Result
	}

	public CharacterData playerData;

	public CharacterData vsPlayerData;

	public bool isLoadingPage;

	public bool isVSPlay;

	public bool isVSReady;

	public GameType gameType;

	public GameState gameState;

	public DCGameMode selectedGameMode;

	public int selectedSeason;

	public List<ScoreboardData> scoreboardList;

	public int currentShotCount;

	public bool isRandomBattleMode;

	public float lastPlayerScore;

	public bool isShootOffMode;

	public DCAction<bool> OnShootOffModeChange;

	public int bonusGameHeart;

	/// <summary>
	/// NonSerialized leaves this delegate out when GameData is serialized.
	/// </summary>
	[NonSerialized]
	public DCAction<int> OnBonusGameHeartChange;

	public bool lastGameBreakRecord;

	public bool newGoldAcquire;

	public DCAction OnScoreDataChange;

	public DCAction<int> OnScoreDataFinalChange;

	public float aimStartTime;

	public float aimEndTime;

	public bool gamePlayIsConfirmed;

	public SeasonStatic currentSeasonStatic;

	public SeasonData currentSeasonData;

	public StageData currentStageData;

	public GameObject currentCharObj;

	public GameObject current1stCharObj;

	public CharOutfit currentCharOutfit;

	public CharOutfit currentChat1stOutfit;

	public GameObject[] currentTargetObj;

	public Transform currentAimpoint1;

	public Transform currentAimpoint2;

	public Camera mainCam;

	public CameraZoomAnim zoomCam;

	public Camera scopeCam;

	public ScopeAimTime scopeTime;

	public int noHitCount;

	public List<Vector2> airGunTargetPosition;

	public Dictionary<string, int> boostLevel;

	public DCAction<string, int> OnBoostLevelChange;

	public int matchRewardIndex;

	public DCAction<int> OnMatchRewardIndexChange;

	/// <summary>
	/// Only writes made through this property fire OnShootOffModeChange; assigning isShootOffMode
	/// directly notifies nobody.
	/// </summary>
	public bool IsShootOffMode
	{
		get
		{
			return isShootOffMode;
		}
		set
		{
			isShootOffMode = value;
			OnShootOffModeChange.doAction(isShootOffMode);
		}
	}

	public int BonusGameHeart
	{
		get
		{
			return bonusGameHeart;
		}
		set
		{
			// Negative values floor at 0, so setting -2 stores and reports 0.
			bonusGameHeart = Mathf.Max(value, 0);
			OnBonusGameHeartChange.doAction(bonusGameHeart);
		}
	}

	public int MatchRewardIndex
	{
		get
		{
			return matchRewardIndex;
		}
		set
		{
			// Clamped to 0..3, so 5 becomes 3 and -1 becomes 0; listeners receive the clamped
			// value.
			matchRewardIndex = Mathf.Clamp(value, 0, 3);
			OnMatchRewardIndexChange.doAction(matchRewardIndex);
		}
	}

	/// <summary>
	/// Returns 0 both when no dictionary exists yet and when the id was never set, so callers can't
	/// tell an unset id from one set to 0.
	/// </summary>
	public int GetBoostLevel(string boostId)
	{
		if (boostLevel == null || !boostLevel.ContainsKey(boostId))
		{
			return 0;
		}
		return boostLevel[boostId];
	}

	/// <summary>
	/// Creates the dictionary lazily, inserts or overwrites the id's level without clamping, then
	/// notifies listeners with that level.
	/// </summary>
	public void SetBoostLevel(string boostId, int level)
	{
		if (boostLevel == null)
		{
			boostLevel = new Dictionary<string, int>();
		}
		if (boostLevel.ContainsKey(boostId))
		{
			boostLevel[boostId] = level;
		}
		else
		{
			boostLevel.Add(boostId, level);
		}
		OnBoostLevelChange.doAction(boostId, level);
	}

	/// <summary>
	/// Does nothing, and leaves gamePlayIsConfirmed unchanged, while boostLevel is still null.
	/// After clearing, listeners hear only about the fixed ids "zoom" and "slow"; any other ids
	/// removed by Clear get no notification.
	/// </summary>
	public void ResetBoostLevel()
	{
		if (boostLevel != null)
		{
			gamePlayIsConfirmed = false;
			boostLevel.Clear();
			OnBoostLevelChange.doAction("zoom", 0);
			OnBoostLevelChange.doAction("slow", 0);
		}
	}

	/// <summary>
	/// Builds count entries and gives entry i the i-th name, or an empty string when fewer names
	/// are supplied. For example, count 2 with six names uses only the first two, and count 1 with
	/// no names gives one unnamed entry.
	/// </summary>
	private List<ScoreboardData> MakeScoreboardList(int count, DCGameMode gameMode, int scoreType, params string[] playerName)
	{
		List<ScoreboardData> list = new List<ScoreboardData>();
		for (int i = 0; i < count; i++)
		{
			list.Add(new ScoreboardData(gameMode, scoreType, (playerName == null || playerName.Length <= i) ? string.Empty : playerName[i]));
		}
		return list;
	}

	/// <summary>
	/// Chooses board size and score type from game type, mode and stage type. Stage types 0 and 1
	/// give one entry of type 0, stage type 2 gives six entries of type 1, and any vs game gives
	/// two entries of type 2. Any other stage type or single-game mode leaves the previous list in
	/// place.
	/// </summary>
	public void SetupScoreList()
	{
		if (gameType == GameType.singleGame)
		{
			if (selectedGameMode == DCGameMode.AirGun)
			{
				switch (DataClass.Instance.GetStageType())
				{
				case 0:
					scoreboardList = MakeScoreboardList(1, DCGameMode.AirGun, 0);
					break;
				case 1:
					scoreboardList = MakeScoreboardList(1, DCGameMode.AirGun, 0);
					break;
				case 2:
					scoreboardList = MakeScoreboardList(6, DCGameMode.AirGun, 1, "自己", "凯迪", "詹姆斯", "西姆森", "史蒂夫", "山谷");
					break;
				}
				// Only AirGun and AirPistol empty the target position list; ShotGun leaves it as
				// it was.
				if (airGunTargetPosition == null)
				{
					airGunTargetPosition = new List<Vector2>();
				}
				airGunTargetPosition.Clear();
			}
			else if (selectedGameMode == DCGameMode.ShotGun)
			{
				switch (DataClass.Instance.GetStageType())
				{
				case 0:
					scoreboardList = MakeScoreboardList(1, DCGameMode.ShotGun, 0);
					break;
				case 1:
					scoreboardList = MakeScoreboardList(1, DCGameMode.ShotGun, 0);
					break;
				case 2:
					scoreboardList = MakeScoreboardList(6, DCGameMode.ShotGun, 1, "自己", "凯迪", "詹姆斯", "西姆森", "史蒂夫", "山谷");
					break;
				}
			}
			else if (selectedGameMode == DCGameMode.AirPistol)
			{
				switch (DataClass.Instance.GetStageType())
				{
				case 0:
					scoreboardList = MakeScoreboardList(1, DCGameMode.AirPistol, 0);
					break;
				case 1:
					scoreboardList = MakeScoreboardList(1, DCGameMode.AirPistol, 0);
					break;
				case 2:
					scoreboardList = MakeScoreboardList(6, DCGameMode.AirPistol, 1, "自己", "凯迪", "詹姆斯", "西姆森", "史蒂夫", "山谷");
					break;
				}
				if (airGunTargetPosition == null)
				{
					airGunTargetPosition = new List<Vector2>();
				}
				airGunTargetPosition.Clear();
			}
		}
		else
		{
			scoreboardList = MakeScoreboardList(2, selectedGameMode, 2, "自己", "凯迪", "詹姆斯", "西姆森", "史蒂夫", "山谷");
		}
	}

	/// <summary>
	/// Only entries with at least one shot call StackCurrentScore; entries with a zero or negative
	/// shotCount are untouched.
	/// </summary>
	public void ResetShotCount()
	{
		if (scoreboardList == null)
		{
			return;
		}
		for (int i = 0; i < scoreboardList.Count; i++)
		{
			if (scoreboardList[i].shotCount > 0)
			{
				scoreboardList[i].StackCurrentScore();
			}
		}
	}

	/// <summary>
	/// Entry 0 always receives the score; the vs HUD refresh happens only for AirGun and AirPistol.
	/// </summary>
	public void SetPlayerScore(float score)
	{
		lastPlayerScore = score;
		if (gameType == GameType.singleGame)
		{
			scoreboardList[0].SetScore(score);
			return;
		}
		scoreboardList[0].SetScore(score);
		switch (selectedGameMode)
		{
		case DCGameMode.AirGun:
			// An object must be registered under this name; GetObject hands out stocked objects in
			// rotation, so with one registered object it returns the same one each time.
			GameObjectProvider.Instance.GetObject("airgunTopStateVS").GetComponent<AirgunVSPTopStateUI>().UpdateUI();
			break;
		case DCGameMode.AirPistol:
			GameObjectProvider.Instance.GetObject("airgunTopStateVS").GetComponent<AirgunVSPTopStateUI>().UpdateUI();
			break;
		}
	}

	/// <summary>
	/// ShotGun scores are clamped to 0..2 before storing, so 3.5 becomes 2. Only rival 1 in a vs
	/// game updates the rival HUD, but OnScoreDataFinalChange fires for every rival index.
	/// </summary>
	public void SetRivalScore(float score, int rivalNum)
	{
		if (selectedGameMode == DCGameMode.ShotGun)
		{
			score = Mathf.Clamp(score, 0f, 2f);
		}
		scoreboardList[rivalNum].SetScore(score);
		if (gameType == GameType.vsGame && rivalNum == 1)
		{
			switch (selectedGameMode)
			{
			case DCGameMode.AirGun:
				GameObjectProvider.Instance.GetObject("airgunTopStateVS-rival").GetComponent<AirgunVSOTopStateUI>().UpdateScore(score);
				break;
			case DCGameMode.AirPistol:
				GameObjectProvider.Instance.GetObject("airgunTopStateVS-rival").GetComponent<AirgunVSOTopStateUI>().UpdateScore(score);
				break;
			}
		}
		OnScoreDataFinalChange.doAction(rivalNum);
	}

	/// <summary>
	/// This query and the ones below read the player's entry 0, so SetupScoreList must have run
	/// first.
	/// </summary>
	public float GetTotalScore()
	{
		return scoreboardList[0].GetTotalScore();
	}

	public int GetPerpectShotCount()
	{
		return scoreboardList[0].GetPerfectShotCount();
	}

	public int GetContinuedSpecScoreCount(int specScore)
	{
		return scoreboardList[0].GetContinuedSpecScoreCount(specScore);
	}

	public int GetSpedScoreCount(int specScore)
	{
		return scoreboardList[0].GetSpecScoreCount(specScore);
	}

	public int GetPerfectDoubleCount()
	{
		return scoreboardList[0].GetPerfectDoubleCount();
	}

	/// <summary>
	/// Counts boards whose shotCount is 0 or more. With fewer than two counted, it returns 1 if the
	/// player's board counts and 2 if it doesn't: a player at -1 and a rival at 3 gives a count of
	/// 1 and a result of 2. With two or more counted, it returns the count plus one, so two counted
	/// boards give 3.
	/// </summary>
	public int GetPlayerFinalRank()
	{
		int playerCount = 0;
		for (int i = 0; i < scoreboardList.Count; i++)
		{
			if (scoreboardList[i].shotCount >= 0)
			{
				playerCount++;
			}
		}
		if (playerCount < 2)
		{
			if (scoreboardList[0].shotCount < 0)
			{
				return 2;
			}
			return 1;
		}
		return playerCount + 1;
	}
}
