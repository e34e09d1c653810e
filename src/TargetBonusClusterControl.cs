/*
 * Keeps bonus targets popping up. On enable it chooses the normal or hunting set of children by
 * game mode. While playing, at intervals read from checkIntervalCurve by time since enable, it
 * pops one random hidden target whenever fewer than activeTargetSize are in a non-hidden state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TargetBonusClusterControl : MonoBehaviour {

	public static TargetBonusClusterControl Instance;
	public TargetBonusControl[]		targetBonus;

	public Transform				normalTargetTab;
	public Transform				huntingTargetTab;

	private List<TargetBonusControl> hideTargetList;

	private float					updateInterval = 1f;

	public int						activeTargetSize = 3;

	private float					nextUpdateTime;
	private bool					isPlay;

	private float					startTime;
	public AnimationCurve		checkIntervalCurve;

	void Awake()
	{
		Instance = this;
		hideTargetList = new List<TargetBonusControl>();
	}

	void OnEnable()
	{
		startTime = Time.time;
		// Curve input is seconds since enable. Here that is 0, so the first interval is the
		// curve's start value.
		nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(Time.time - startTime);

		Transform activeTarget = null;
		Transform deactiveTarget = null;
		
		if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun) {
			activeTarget = huntingTargetTab;
			deactiveTarget = normalTargetTab;
		} else {
			activeTarget = normalTargetTab;
			deactiveTarget = huntingTargetTab;
		}

		// Child i of the chosen tab fills slot i, and the matching child of the other tab is
		// switched off. Each tab needs at least targetBonus.Length children.
		for (int i = 0; i < targetBonus.Length; i++) {
			activeTarget.GetChild (i).gameObject.SetActive (true);
			deactiveTarget.GetChild (i).gameObject.SetActive (false);
			targetBonus [i] = activeTarget.GetChild (i).GetComponent<TargetBonusControl> ();
		}
	}

	public void TargetStart()
	{
		isPlay = true;
		// startTime is not reset here, so intervals follow time since enable, not since start.
		nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(Time.time - startTime);
	}

	public void TargetStop()
	{
		isPlay = false;
	}

	private void PopTarget(int count)
	{
		hideTargetList.Clear();

		for (int i = 0; i < targetBonus.Length; i++) {
			if (targetBonus [i].IsActiveTarget () == false) {
				hideTargetList.Add (targetBonus [i]);
			}
		}

		System.Random rand = new System.Random();

		// Shuffles the hidden targets so the popped one is random; a count larger than the list
		// starts them all.
		hideTargetList = hideTargetList.OrderBy(item => rand.Next()).ToList();

		// Only the first count shuffled entries get "START".
		for (int i = 0; i < hideTargetList.Count; i++) {
			if (i < count) {
				hideTargetList [i].fsm.SendEvent ("START");
			}
		}
	}

	private int GetActiveSize ()
	{
		int activeCount = 0;

		for (int i = 0; i < targetBonus.Length; i++) {
			if (targetBonus [i].IsActiveTarget () == true) {
				activeCount++;			
			}
		}

		return activeCount;
	}

	void Update()
	{
		// At most one pop per interval. Refilling from 1 active to 3 therefore takes two
		// intervals.
		if(isPlay == true && Time.time > nextUpdateTime){
			nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(Time.time - startTime);

			if (GetActiveSize () < activeTargetSize) {	
				PopTarget (1);
			}
		}
	}
}
