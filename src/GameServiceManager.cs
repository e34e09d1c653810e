/*
 * Singleton that holds the player's CharacterData, along with caches for user profiles, profile
 * icon sprites and achievement states, and exposes game-service entry points. IsAuthenticated
 * returns true and SignIn calls back true at once, so callers always take the signed-in branch
 * synchronously. Awake keeps only the first instance, and only once StartFlag.isStart is set;
 * InitBuild then creates the caches that the lookup methods read. For icons, LoadProfileIcon marks
 * a url as loading, SaveProfileIcon stores a sprite fetched from SpriteProvider under that url,
 * and GetProfileIcon reads the cache back or falls back to a named sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GameServiceManager: MonoBehaviour {

	public static GameServiceManager Instance;

	public CharacterData playerInfo;

	private Dictionary<string, IUserProfile> profileCache;
	private Dictionary<string, Sprite> profileIconCache;
	private Dictionary<string, bool> profileIconIsLoading;

	int currentRank;

	bool isSaving;
	double totalPlayTime;

	private Dictionary<string, bool> achievementCache;	

	void Awake() {
		// A second instance, or any instance created before startup is flagged, destroys its whole
		// GameObject. Returning here keeps InitBuild from running for it.
		if(GameServiceManager.Instance != null || !StartFlag.isStart) {
			Destroy(this.gameObject);
			return;
		}
		GameServiceManager.Instance = this;
		InitBuild();
	}

	// Use this for initialization
	void Start () {
		
	}

	void Update () {}

	public void InitBuild() {
		profileCache = new Dictionary<string, IUserProfile>();
		profileIconCache = new Dictionary<string, Sprite>();
		profileIconIsLoading = new Dictionary<string, bool>();

		playerInfo = new CharacterData();

		// SettingData may not exist yet; in that case flagCode keeps the CharacterData default.
		if(SettingData.Instance != null) {
			playerInfo.flagCode = SettingData.Instance.nationFlagCode;
		}

		achievementCache = new Dictionary<string, bool> ();
	}

	/// <summary>
	/// Replaces gameData.playerData with a new CharacterData built from the user's equipped items
	/// and nation flag, then requests its avatar icon. This needs DataClass and SettingData
	/// instances.
	/// </summary>
	public void SettingPlayerInfo() {
		GameData gameData = DataClass.Instance.gameData;
		gameData.playerData = new CharacterData();
		gameData.playerData.equippedItemList = DataClass.Instance.userData.equippedItemList;
		gameData.playerData.flagCode = SettingData.Instance.nationFlagCode;

		LoadProfileIcon(gameData.playerData.avatarURL);
	}

	/// <summary>
	/// Invokes the callback synchronously with true; a null callback is allowed.
	/// </summary>
	public void SignIn(Action<bool> callback = null) {
		if(callback != null) callback(true);
	}

	// Sign out
	public void SignOut() {
	}

	// Check authentication
	public bool IsAuthenticated() {
		return true;
	}

	// Showing leaderboard UI
	public void ShowLeaderboardUI(string boardID = null) {
		// IsAuthenticated returns true, so the first branch runs. The SignIn branch would open the
		// UI from inside the callback.
		if(IsAuthenticated()) {
			LeaderboardUI(boardID);
		} else {
			SignIn((success) => {
				if(success) {
					LeaderboardUI(boardID);
				}
			});
		}
	}

	private void LeaderboardUI(string boardID = null) {
	}

	// Showing achievement UI
	public void ShowAchievementsUI() {
	}

	// Achievement Unlock
	public void UnlockAchievement(string achievementID, Action<bool> callback = null) {
		// The callback fires with false when not authenticated, or with true when the achievement
		// is cached as unlocked. A missing or false cache entry invokes no callback.
		if(!IsAuthenticated()) {
			if(callback != null) callback(false);
		} else {
			if(achievementCache.ContainsKey(achievementID)) {
				if(achievementCache[achievementID]) {
					if(callback != null) callback(true);
				}
			}
		}
	}

	// Increasing achievement progress
	public void IncrementAchievement(string achievementID, int step, Action<bool> callback = null) {
	}

	// Ranking Update
	public void ReportScore(long score, string leaderboardID, Action<bool> callback = null) {
		if(!IsAuthenticated()) {
			if(callback != null) callback(false);
		}
	}

	// Ranking Update
	public int UpdatePlayerScoreCachedLeaderboard(string leaderboardId, long score, int scoreOrderType) {
		return 1;
	}

	// Ranking 캐시에서 정보 가져오기
	public IScore GetScoreDataFromCachedLeaderboard(string leaderboardId, int rank, int scoreOrderType) {
		return null;
	}

	// Query Profile
	public void LoadUserProfile(string[] users, Action<Dictionary<string, IUserProfile>> callback) {
	}

	// Finding user from array
	private IUserProfile FindUser(IUserProfile[] users, string id) {
		// Linear scan that returns the first profile whose id equals the given id, or null if none
		// matches. Each profile's id must be non-null, or Equals throws.
		IUserProfile found = null;
		for(int i = 0; i < users.Length; i++) {
			if(users[i].id.Equals(id)) {
				found = users[i];
				break;
			}
		}
		return found;
	}

	// Finding profile information
	public IUserProfile GetPlayerInfoFromId(string userId) {
		// profileCache is null until InitBuild has run.
		if(profileCache == null) return null;
		if(profileCache.ContainsKey(userId)) return profileCache[userId];
		else return null;
	}

	// 내 랭킹 정보 가져오기
	public IUserProfile GetMyLPlayerInfo() {
		// The profile cache is looked up with the rank number as its key. For example, rank 3
		// reads key "3"; currentRank starts at 0.
		string key = currentRank.ToString();
		if(profileCache.ContainsKey(key)) {
			return profileCache[key];
		} else {
			return null;
		}
	}

	// 내 랭킹 가져오기
	public int GetPlayerRank() {
		return currentRank;
	}

	/// <summary>
	/// Returns true for any non-empty url that has a cache entry, whatever sprite value is stored
	/// under it.
	/// </summary>
	public bool IsProfileIcon(string url) {
		if(string.IsNullOrEmpty(url)) return false;
		if(profileIconCache == null) return false;
		if(!profileIconCache.ContainsKey(url)) return false;
		return true;
	}

	// Getting profile image
	public Sprite GetProfileIcon(string url) {
		if(string.IsNullOrEmpty(url)) return null;
		if(profileIconCache == null) return null;
		if(!profileIconCache.ContainsKey(url)) {
			return null;
		} else {
			return profileIconCache[url];
		}
	}

	public Sprite GetProfileIcon(string url, string spriteImgName) {
		// A missing icon, or a cached null sprite, starts LoadProfileIcon and returns the named
		// fallback sprite for now.
		Sprite icon = GetProfileIcon(url);
		if(icon == null) {
			LoadProfileIcon(url);
			return SpriteProvider.Instance.GetSprite(spriteImgName);
		} else {
			return icon;
		}
	}

	/// <summary>
	/// Skips null, empty or "ios" urls, urls already marked as loading, and urls already cached;
	/// any other url is marked as loading.
	/// </summary>
	public void LoadProfileIcon(string url) {
		if(profileIconIsLoading == null) {
			profileIconIsLoading = new Dictionary<string, bool>();
		}

		if(string.IsNullOrEmpty(url) || url.Equals("ios")) {
			return;
		}

		// An entry set to false does not block the url, so it can be marked as loading again.
		if(profileIconIsLoading.ContainsKey(url)) {

			if(profileIconIsLoading[url]) {
				return;
			}
		}

		if(profileIconCache != null) {
			if(profileIconCache.ContainsKey(url)) {
				return;
			}
		}
			
		profileIconIsLoading[url] = true;
	}

	/// <summary>
	/// Stores SpriteProvider's sprite for the url, using the url as the sprite name. The first
	/// stored value wins, and profileIconIsLoading is left unchanged.
	/// </summary>
	public void SaveProfileIcon(string url) {
		if(profileIconCache == null) {
			profileIconCache = new Dictionary<string, Sprite>();
		}

		if(string.IsNullOrEmpty(url) || url.Equals("ios")) {
			return;
		}

		if(profileIconCache != null) {
			if(profileIconCache.ContainsKey(url)) {
				return;
			}
		}

		profileIconCache[url] = SpriteProvider.Instance.GetSprite(url);
	}


	public void CloudSave() {
		// The loading overlay is shown before sign-in; both branches remove it.
		GameObjectProvider.Instance.StartupObject("loading");

		// SignIn calls back synchronously, so the loading object is started and quit within this
		// one call.
		SignIn((success) => {
			if(success) {
				OpenCloudSaveData();
				GameObjectProvider.Instance.QuitObject("loading");
			} else {
                GameObjectProvider.Instance.QuitObject("loading");
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), string.Empty);
			}
		});
	}

	public void CloudLoad() {
		GameObjectProvider.Instance.StartupObject("loading");

		SignIn((success) => {
			if(success) {
				OpenCloudLoadData();
				GameObjectProvider.Instance.QuitObject("loading");
			} else {
                GameObjectProvider.Instance.QuitObject("loading");
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), string.Empty);
			}
		});
	}

	/// <summary>
	/// isSaving records the direction of the most recent cloud operation: true for save, false for
	/// load.
	/// </summary>
	private void OpenCloudSaveData() {
		isSaving = true;
	}

	private void OpenCloudLoadData() {
		isSaving = false;
	}

	/// <summary>
	/// Creates the achievement cache only if it is missing; existing entries are kept.
	/// </summary>
	public void LoadAchievement() {

		if(achievementCache == null) {
			achievementCache = new Dictionary<string, bool> ();
		}
	}

}
