/*
 * Runs one persistent manager for head-to-head matches. EnterRoom saves the player's profile,
 * looks for an open room, and then either creates a room and battle as team A or joins one as team
 * B, watching the other team's battle branch. Each server call first checks CheckNetwork, builds a
 * path-keyed dictionary for its node, and starts a delay coroutine that answers the callback after
 * the delay with false, an empty string or, for pings, 1. roomName and teamType are shared state
 * from which the battle, ping and remove calls build their paths. While a match is ready, Update
 * pings every 1.5 seconds and hands the rival to a bot when its timers pass their limits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Globalization;

public class FirebaseDBManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake; any later copy destroys its own GameObject in Awake.
	/// </summary>
	public static FirebaseDBManager Instance;

	public string roomName;
	/// <summary>
	/// Set by CreateRoom and cleared by RoomListenerRemove; isBattle plays the same role for
	/// BattleListenerADD and BattleListenerRemove.
	/// </summary>
	bool isRoom = false;
	public string vsPlayerID;
	public string teamType;
	public DCAction<string> OnVSPlayerChange;

	public string battleName;
	bool isBattle = false;

	/// <summary>
	/// Every score sent in the current battle, in order. UpdateBattleScore sends the whole list
	/// each time, and BattleReady clears it.
	/// </summary>
	List<float> scoreList;

	/// <summary>
	/// Zero keeps Update's ping loop off. BattleReady sets it to 1, and each BattlePing adds one
	/// before writing it to the team's isReady node.
	/// </summary>
	public int pingNumber;
	float pingTime;
	/// <summary>
	/// Seconds counted toward the 5-second limit in Update; shootingTime counts toward the
	/// 14-second limit.
	/// </summary>
	private float pingReceiveTime;
	private float shootingTime;

	int scoreCount;

	/// <summary>
	/// Seconds that DelayBooleanData and DelayStringData wait before answering a callback.
	/// </summary>
	float delayTime = 5f;

	void Awake()
	{
		if (Instance == null) {
			Instance = this;
			SettingDB ();
		} else {
			Destroy (gameObject);
		}
	}

	void Start () {
	}

	void Update () {

		// The loop runs only while the match is flagged ready and BattleReady has set pingNumber
		// above zero.
		if (DataClass.Instance.gameData.isVSReady && pingNumber > 0)
		{
			pingTime += Time.deltaTime;
			pingReceiveTime += Time.deltaTime;
			shootingTime += Time.deltaTime;

			// Resetting to zero rather than subtracting 1.5 means each ping comes at least 1.5
			// seconds after the previous one.
			if (pingTime > 1.5f)
			{
				pingTime = 0f;
				BattlePing (delegate(int state) {
					switch (state) {
					case 0:
						break;
					case 1:
						break;
					case 2:
						break;
					}
				});
			}
			if(pingReceiveTime > 5.0f || shootingTime > 14f)
			{
				//서버에서 상대방 Ping(활동상태값)과 상대방 샷 점수가 들어오지 않는 경우 무조건 BOT 전환
				DataClass.Instance.gameData.isVSReady = false;
				pingNumber = 0;
				pingReceiveTime = 0.0f;
				shootingTime = 0.0f;
				DataClass.Instance.gameData.vsPlayerData.isBot = true;
				// AirPistol reuses the airgun rival simulation; any other mode only gets the bot
				// flag.
				switch(DataClass.Instance.gameData.selectedGameMode)
				{
				case DCGameMode.AirGun:
					GameObjectProvider.Instance.StartupObject ("simulation-airgunRivalVS");
					break;
				case DCGameMode.ShotGun:
					GameObjectProvider.Instance.StartupObject ("simulation-shotgunRivalVS");
					break;
				case DCGameMode.AirPistol:
					GameObjectProvider.Instance.StartupObject ("simulation-airgunRivalVS");
					break;
				}
			}
		}
	}

	private void SettingDB() {

		scoreList = new List<float>();
	}

	/// <summary>
	/// 서버 연결
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void EnterRoom(Action<string> callback = null)
	{
		GameData gd = DataClass.Instance.gameData;

		SaveUserData(delegate(bool success) 
		{
			// Cleared first, so the callback always receives "A", "B", or an empty string when
			// save, create or join fails.
			teamType = string.Empty;

			if(success)
			{
				CheckRoom( delegate(string roomID) 
				{
					// No room was found, so this player hosts: the new room is named after the
					// player's own ID.
					if(string.IsNullOrEmpty(roomID))
					{
						CreateRoom(gd.playerData.id, delegate(bool success1) 
						{
							
							if(success1)
							{
								teamType = "A";
								//Join Room
								CreateBattle(gd.playerData.id);

								// Each side watches the other team's branch: A listens to "B" and
								// B listens to "A".
								BattleListenerADD("B");

							}

							if(callback != null)
							{
								callback(teamType);
							}

						});
					}
					else
					{
						JoinRoom(roomID, gd.playerData.id, vsPlayerID, delegate(bool success1) 
						{
							Debug.Log ("JoinRoom_success1:" + success1);
							
							if(success1)
							{
								teamType = "B";
								//Join Battle
								BattleListenerADD("A");
							}

							if(callback != null)
							{
								callback(teamType);
							}

						});
					}
				});
			}
			else
			{
				if(callback != null)
				{
					callback(teamType);
				}
			}
		});

	}



	public void RemoveRoomPart()
	{

		// teamType must not be null here, or Equals throws; EnterRoom sets it. An empty teamType
		// removes nothing. Team A deletes the room before its user record, while team B deletes
		// only its user record.
		if(teamType.Equals("A"))
		{

			RemoveRoom(delegate(bool success) 
			{
				if(success)
				{
					//Remove UserData
					RemoveUserData(delegate(bool success1) 
					{
						if(success1)
						{
						}
						else
						{
						}
					});
				}
			});

		}
		else if(teamType.Equals("B"))
		{
			//Remove UserData
			RemoveUserData(delegate(bool success1) 
				{
					if(success1)
					{
					}
					else
					{
					}
				});

		}

	}

	public void RemoveBattlePart()
	{
		// Zero stops Update's ping loop at once. Only team A deletes the battle node and clears
		// both stored room names on success.
		pingNumber = 0;
		if(teamType.Equals("A"))
		{
			RemoveBattle(delegate(bool success) 
				{
					if(success)
					{
						roomName = string.Empty;
						DataClass.Instance.userData.roomName = string.Empty;
					}
				});
		}
	}

    /// <summary>
    /// 끝날때 무조껀 不 호출--메인 타이틀에서 종료할때만 호출해준다.
    /// </summary>
    /// <param name="path">Path.</param>
	public void RemoveBattlePart(string path)
	{
		// RemoveBattle builds its path from roomName, so the given path must be stored there
		// first.
		roomName = path;
		RemoveBattle(delegate(bool success) 
			{
				if(success)
				{
					roomName = string.Empty;
					DataClass.Instance.userData.roomName = string.Empty;
				}
			});
	}

	/// <summary>
	/// 네트워크 체크
	/// </summary>
	/// <returns><c>true</c>, if network was checked, <c>false</c> otherwise.</returns>
	public bool CheckNetwork()
	{
		// Reports no network when the device is offline, when the language setting is
		// "chinaSimple", or when running on iPhone or in the macOS editor.
		if (Application.internetReachability == NetworkReachability.NotReachable || (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")) || ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.OSXEditor))) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Holds the last delay coroutine started by a server call; the coroutine sets it to null after
	/// answering.
	/// </summary>
	private IEnumerator coroutingData;

	private IEnumerator DelayBooleanData(Action<bool> callback) 
	{

		// After the wait, the callback gets false, which EnterRoom and the remove methods treat as
		// failure.
		yield return new WaitForSeconds (delayTime);
		if(callback != null)
		{
			callback(false);
		}
		coroutingData = null;
	}

	private IEnumerator DelayStringData(Action<string> callback) 
	{
		yield return new WaitForSeconds (delayTime);
		if(callback != null)
		{
			callback(string.Empty);
		}
		coroutingData = null;
	}


	/// <summary>
	/// Saves the user data.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void SaveUserData(Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		GameData gd = DataClass.Instance.gameData;
		UserData ud = DataClass.Instance.userData;

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);

		// Uses the user's own equipped list when it exists, and otherwise the player data's list.
		string equipStr = ud.equippedItemList != null ? GetEquipListToString (ud.equippedItemList) : GetEquipListToString (gd.playerData.equippedItemList);
		string flagCode = SettingData.Instance.nationFlagCode;
		UserInfo ui = new UserInfo (gd.playerData.name, gd.playerData.avatarURL, equipStr, flagCode);//<-- UserInfo.cs 

		Dictionary<string, object> dic = ui.ToDictionary ();//<--UserInfo.cs데이터 딕셔너리 리턴
		Dictionary<string, object> profile = new Dictionary<string, object> ();
		// Profiles are keyed by "/user/" plus the player ID, the same path RemoveUserData clears.
		profile ["/user/" + gd.playerData.id] = dic;
	}

	/// <summary>
	/// 서버 연결 -현재 방(게임 팀) 체크
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void CheckRoom(Action<string> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(string.Empty);
			}
			return;
		}
		
		string chilPath = "/room/air/";
		if(DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun)
		{
			chilPath = "/room/shot/";
		}
		// The callback receives an empty string after the delay, which EnterRoom reads as "no room
		// found".
		coroutingData = DelayStringData(callback);
		StartCoroutine (coroutingData);
	}

	/// <summary>
	/// 서버 연결 -방 생성
	/// </summary>
	/// <param name="userID">User I.</param>
	/// <param name="callback">Callback.</param>
	public void CreateRoom(string userID, Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		if(string.IsNullOrEmpty(userID))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		// Room paths are "/room/shot/room_" plus the user ID for shotgun and "/room/air/room_"
		// plus the ID for any other mode, e.g. user "u7" gives "/room/air/room_u7".
		RoomListenerRemove();
		if(DataClass.Instance.gameData.selectedGameMode != DCGameMode.ShotGun)
		{
			roomName = "/room/air/room_" + userID;
		}
		else
		{
			roomName = "/room/shot/room_" + userID;
		}
		// The host's record gets false, its own ID and an empty second ID; JoinRoom writes true,
		// the host's ID and the joiner's ID.
		RoomInfo ri = new RoomInfo (false, userID, string.Empty);
		Dictionary<string, object> dic = ri.ToDictionary ();
		Dictionary<string, object> room = new Dictionary<string, object> ();
		room [roomName] = dic;

		isRoom = true;
	}
	
	/// <summary>
	/// 서버 연결 -이미 생성된 방에 조인
	/// </summary>
	/// <param name="room">Room.</param>
	/// <param name="userID">User I.</param>
	/// <param name="joinID">Join I.</param>
	/// <param name="callback">Callback.</param>
	public void JoinRoom(string room, string userID, string joinID, Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		if(string.IsNullOrEmpty(userID))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		if(DataClass.Instance.gameData.selectedGameMode != DCGameMode.ShotGun)
		{
			// room is the bare key from CheckRoom: "room_u7" in airgun mode becomes
			// "/room/air/room_u7".
			roomName = "/room/air/" + room;
		}
		else
		{
			roomName = "/room/shot/" + room;
		}
		RoomInfo ri = new RoomInfo (true, joinID, userID);
		Dictionary<string, object> dic = ri.ToDictionary ();
		Dictionary<string, object> room1 = new Dictionary<string, object> ();
		room1 [roomName] = dic;
		// Kept in user data so it can be cleared later; the remove methods reset it on success.
		DataClass.Instance.userData.roomName = roomName;
	}
	
	/// <summary>
	/// 보드방 데이터 리스너 제거
	/// </summary>
	public void RoomListenerRemove()
	{
		if(isRoom)
		{
			isRoom = false;
		}
	}

	/// <summary>
	/// 서버 연결 - 배틀 생성
	/// </summary>
	/// <param name="userID">User I.</param>
	/// <param name="callback">Callback.</param>
	public void CreateBattle(string userID, Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);

		// roomName already starts with a slash, so "/room/air/room_u7" gives
		// "/battle//room/air/room_u7".
		string node = "/battle/" + roomName;

		BattleInfo bi = new BattleInfo ();
		// Resetting to zero keeps Update's ping loop off until BattleReady.
		pingNumber = 0;

		Dictionary<string, object> dic = bi.ToDictionary ();
		Dictionary<string, object> battle = new Dictionary<string, object> ();
		battle [node] = dic;
	}

	public void BattleReady(Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);

		// For example, "/battle/" + roomName + "/A/isReady" for the host.
		string path = "/battle/" + roomName + "/" + teamType + "/isReady";
		Dictionary<string, object> dic = new Dictionary<string, object> ();

		// Starting at 1 arms Update's ping loop once isVSReady is also set; the ping timer, score
		// count and score list start fresh.
		pingNumber = 1;
		pingTime = 0f;
		scoreCount = 0;

		dic [path] = pingNumber;
		scoreList.Clear ();

	}


	private IEnumerator coroutingPing;
	private IEnumerator DelayIntPing(Action<int> callback) 
	{

		// Waits delayPingTime (3 seconds) and then reports state 1.
		yield return new WaitForSeconds (delayPingTime);

		if(callback != null)
		{
			callback(1);
		}
		coroutingPing = null;
	}

	public void BattlePing(Action<int> callback)
	{
		// Unlike the other calls, the callback is invoked without a null check, so it must be
		// supplied.
		if(!CheckNetwork() || string.IsNullOrEmpty(roomName) || string.IsNullOrEmpty(teamType))
		{
			callback(0);
			return;
		}

		coroutingPing = DelayIntPing(callback);
		StartCoroutine (coroutingPing);


		string path = "/battle/" + roomName + "/"+ teamType + "/isReady";
		Dictionary<string, object> dic = new Dictionary<string, object> ();

		// The counter written to isReady grows by one per ping: 2 at the first ping after
		// BattleReady, then 3, and so on.
		pingNumber++;
		dic [path] = pingNumber;
	}

	float delayPingTime = 3f;

	public void UpdateBattleScore(float score, Action<bool> callback = null)
	{
		if(!CheckNetwork()	 ||
			string.IsNullOrEmpty(roomName) ||
			string.IsNullOrEmpty(teamType))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);

		string path = "/battle/" + roomName + "/"+ teamType;

		// Scores build up; after 10.5 and 9.8 the list is sent as "10.5,9.8" along with the
		// current pingNumber.
		scoreList.Add (score);

		VSInfo vsInfo = new VSInfo (GetScoreListToString (scoreList), pingNumber);	
		Dictionary<string, object> dic = vsInfo.ToDictionary ();
		Dictionary<string, object> room = new Dictionary<string, object> ();
		room [path] = dic;
	}

	public void BattleListenerRemove()
	{
		if(isBattle)
		{
			isBattle = false;
		}
	}

	public void BattleListenerADD(string type)
	{
		BattleListenerRemove();
		isBattle = true;
		// Path of the opponent branch being watched, for example "/battle/" + roomName + "/B" for
		// team A.
		battleName = "/battle/" + roomName + "/" + type;
	}

	public void LoadUserData(Action<bool> callback = null)
	{
		// Loads the current opponent, whose ID is held in vsPlayerID.
		LoadUserData (vsPlayerID, callback);
	}



	/// <param name="userID">User I.</param>
	/// <param name="callback">Callback.</param>
	public void LoadUserData(string userID, Action<bool> callback = null)
	{

		// A narrower check than CheckNetwork: only offline and the "chinaSimple" language fail, so
		// iPhone and the macOS editor pass.
		if(Application.internetReachability == NetworkReachability.NotReachable || 
			SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple"))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		if(string.IsNullOrEmpty(userID))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}
		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		return;
	}

	/// <summary>
	/// 서버 연결. 보드방 데이터 삭제
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void RemoveRoom(Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		if(string.IsNullOrEmpty(roomName))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		RoomListenerRemove();
		Dictionary<string, object> dic = new Dictionary<string, object> ();
		// A null value at a path marks that node for deletion; RemoveUserData and RemoveBattle use
		// the same form.
		dic [roomName] = null;
	}


	public void RemoveUserData(Action<bool> callback = null)
	{

		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		if(string.IsNullOrEmpty(DataClass.Instance.gameData.playerData.id))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}


		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		RoomListenerRemove();
		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic ["/user/"+ DataClass.Instance.gameData.playerData.id] = null;
	}
	/// <summary>
	/// 배틀-라운드 종료후 데이터 삭제
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void RemoveBattle(Action<bool> callback = null)
	{
		if(!CheckNetwork())
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}
		
		// Checks the player ID, not roomName; with an empty roomName the path is just "/battle/".
		if(string.IsNullOrEmpty(DataClass.Instance.gameData.playerData.id))
		{
			if(callback != null)
			{
				callback(false);
			}
			return;
		}

		coroutingData = DelayBooleanData(callback);
		StartCoroutine (coroutingData);
		RoomListenerRemove();
		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic ["/battle/" + roomName] = null;
	}

	string GetEquipListToString(List<string> list)
	{
		// Joins with commas and no trailing separator, so ["a","b","c"] gives "a,b,c" and an empty
		// list gives "". A null list throws on Count.
		string joined = string.Empty;
		if(list.Count == 1)
		{
			joined += list[0];
		}
		else if(list.Count > 1)
		{
			for(int i = 0; i<list.Count-1; i++)
			{
				joined += list[i] + ",";
			}
			joined += list[list.Count-1];
		}
		return joined;
	}

	string GetScoreListToString(List<float> list)
	{
		string joined = string.Empty;
		if(list.Count == 1)
		{
			// Invariant culture keeps the decimal point a '.', so the ',' list separator stays
			// unambiguous on any device locale.
			joined += list[0].ToString(CultureInfo.InvariantCulture);
		}
		else if(list.Count > 1)
		{
			for(int i = 0; i<list.Count-1; i++)
			{
				joined += list[i].ToString(CultureInfo.InvariantCulture) + ",";
			}
			joined += list[list.Count-1].ToString(CultureInfo.InvariantCulture);
		}
		return joined;
	}
}
