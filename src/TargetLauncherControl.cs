/*
 * Fires a pair of clays. InitTarget finds the two pads by tag and sets the height range by season.
 * StartFire runs a coroutine that picks a pad, stores it in currentTargetObj[0], then launches
 * clay 0 and, 0.4 s later, clay 1 from the same pad. InitTarget must run first.
 */
using UnityEngine;
using System.Collections;

public class TargetLauncherControl : MonoBehaviour {

	public static TargetLauncherControl Instance;
	public Transform[] padObj;
	public Transform	clayPref;

	private int minPos;
	private int maxPos;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitTarget()
	{

		padObj = new Transform[2];
		padObj [0] = GameObject.FindGameObjectWithTag ("pad_1").transform;
		padObj [1] = GameObject.FindGameObjectWithTag ("pad_2").transform;

		minPos = 0;
		maxPos = GetLevelPosition();
	}

	public void StartFire (int count)
	{
		StartCoroutine (FireStep ());
	}

	public void StopFire()
	{
		StopAllCoroutines ();
	}

	private IEnumerator FireStep ()
	{
		int dir;
		if ((DataClass.Instance.GetStageType() == 2) || (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame)) {
			// Pads alternate every two shots: counts 0–1 use pad 0, 2–3 pad 1, 4–5 pad 0.
			dir = (DataClass.Instance.gameData.scoreboardList[0].shotCount / 2) % 2;
		} else {
			dir = (DataClass.Instance.gameData.currentShotCount / 2) % 2;
		}
		
		// Holds the pad until clay 0's Start replaces it with the clay.
		DataClass.Instance.gameData.currentTargetObj [0] = padObj [dir].gameObject;

		yield return new WaitForSeconds (0.5f);
	
		Fire (dir, 0);
		yield return new WaitForSeconds (0.4f);
		Fire (dir, 1);
	}

	private void Fire (int padIndex, int id)
	{
		// The int Range excludes maxPos, so season 0 gives 0 or 1 and the top range gives 0–8.
		int pos = Random.Range (minPos, maxPos);

		Transform clay = Instantiate (clayPref);
		clay.position = padObj [padIndex].position;

		Vector3 newPos = new Vector3 (clay.position.x, clay.position.y + pos, clay.position.z);
		clay.position = newPos;
		Quaternion rot = padObj [padIndex].rotation;
		rot.eulerAngles = new Vector3(0, rot.eulerAngles.y, 0);
		clay.rotation = rot;

		// Low launches (0–2) tilt the anchor with the pad, while the body keeps only the pad's
		// yaw.
		if (pos < 3) {
			clay.Find("anchor").rotation = padObj[padIndex].rotation;
		}

		// Higher starts get less lift: offset 0 gives 11, offset 8 gives 3.
		clay.GetComponent<TargetClayMove> ().InitClay (id, 11 - pos);
	}

	private int GetLevelPosition()
	{
		if(DataClass.Instance.gameData.isRandomBattleMode){
			return 9;
		}

		switch (DataClass.Instance.gameData.selectedSeason) {
		case 0:
			return 2;
		case 1:
			return 3;
		case 2:
			return 5;
		case 3:
			return 7;
		default:
			return 9;
		}
	}
}
