/*
 * Scores an air-gun hit by its distance from scoreObjs[0], as a share of the ring radius to
 * scoreObjs[1]. It shows a cycling pool of impact markers and logs normalised hit positions.
 * SetTarget must run again after any scale change.
 */
using UnityEngine;

public class TargetScore : MonoBehaviour {

	public GameObject[]	ImpactPoints;
	private int ImpactPointCount;

	public Transform[]	scoreObjs;
	public float		socreDistances;

	void Start () {
		if (DataClass.Instance.gameData.airGunTargetPosition == null) {
			DataClass.Instance.gameData.airGunTargetPosition = new System.Collections.Generic.List<Vector2> ();
		}
		// The shared list starts empty on each Start.
		DataClass.Instance.gameData.airGunTargetPosition.Clear ();

		for (int i = 0; i < ImpactPoints.Length; i++) {
			ImpactPoints[i].SetActive(false);
		}

		ImpactPointCount = 0;
	}

	void Update () {
	
	}

	public void SetTarget()
	{
		socreDistances = Vector3.Distance (scoreObjs [0].position, scoreObjs [1].position);
	}

	public float GetScore (Vector3 pos)
	{
		// Cycles indices 0–5, so ImpactPoints needs six entries.
		ImpactPoints [ImpactPointCount].SetActive(true);
		ImpactPoints [ImpactPointCount].transform.position = pos;
		ImpactPoints [ImpactPointCount].transform.Translate (Vector3.forward * 0.002f);
		ImpactPointCount++;
		if (ImpactPointCount > 5) {
			ImpactPointCount = 0;
		}

		// Offset from the centre in radius units. The Vector2 conversion drops z.
		Vector2 percentPos = (pos - scoreObjs [0].position) / socreDistances;

		DataClass.Instance.gameData.airGunTargetPosition.Add (percentPos);
		float hitDistance = Vector2.Distance(pos, scoreObjs [0].position);
		// Truncated percent. A hit at 23% scores 11 - 2.3 = 8.7. The centre gives 11, clamped to
		// 10.9, and 110% or more gives 0.
		int percentScore = (int)(hitDistance / socreDistances * 100);

		return Mathf.Clamp(11 - (percentScore * 0.1f), 0f, 10.9f);
	}
}
