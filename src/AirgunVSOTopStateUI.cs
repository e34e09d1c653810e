/*
 * Same marker display as AirgunTopStateUI, but fed by UpdateScore with its own score and hit list
 * instead of gameData. Each score becomes a hit offset at a random whole-degree angle, with a
 * radius that grows as the score falls, and is then drawn through UpdateUI. OnEnable resets the
 * score and the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AirgunVSOTopStateUI : MonoBehaviour
{
	private void Awake()
	{
		this.areaAnchor.Clear();
		this.lengthOf8 = Vector3.Distance(this.areaAnchor.localPosition, this.lineOf8Point.localPosition);
		this.airGunTargetPosition = new List<Vector2>();
	}

	private void OnEnable()
	{
		this.lastPlayerScore = 0f;
		this.airGunTargetPosition.Clear();
		this.scoreText.text = 0.ToString();
	}

	public void QuitMarker()
	{
		GameObjectProvider.Instance.QuitObject(base.gameObject);
	}

	public void UpdateUI()
	{
		this.scoreText.text = this.lastPlayerScore.ToString("0.0");
		if (this.airGunTargetPosition != null && this.airGunTargetPosition.Count != 0)
		{
			if (this.areaAnchor.childCount > 0)
			{
				this.areaAnchor.GetChild(this.areaAnchor.childCount - 1).GetComponent<Image>().color = this.markerPrevColor;
			}
			if (this.areaAnchor.childCount > 2)
			{
				UnityEngine.Object.Destroy(this.areaAnchor.GetChild(0).gameObject);
			}
			Vector2 vector = this.airGunTargetPosition[this.airGunTargetPosition.Count - 1];
			if (vector.magnitude <= 0.2f)
			{
				vector *= this.lengthOf8 / 0.2f;
				Transform currobj = UnityEngine.Object.Instantiate<GameObject>(this.markerObj).transform;
				currobj.gameObject.SetActive(true);
				currobj.SetParent(this.areaAnchor);
				currobj.localPosition = vector;
				currobj.localScale = Vector3.one;
				currobj.localRotation = Quaternion.identity;
				currobj.GetComponent<Image>().color = this.markerCurrentColor;
			}
		}
	}

	public void UpdateScore(float score)
	{
		// Scores of 10.5 or more play hit2 and lower ones play hit1, each from the start of the
		// clip.
		if (score >= 10.5f)
		{
			base.GetComponent<Animator>().Play("hit2", 0, 0f);
		}
		else
		{
			base.GetComponent<Animator>().Play("hit1", 0, 0f);
		}
		this.lastPlayerScore = score;
		// Random.Range with int arguments returns 0 to 359, which is then turned into radians.
		float angle = UnityEngine.Random.Range(0, 360) * 0.017453292f;
		// Example: score 10.0 gives radius 0.11 and 9.2 gives 0.198, so both are marked. 9.1 gives
		// 0.209, past 0.2, so UpdateUI draws no marker. A score of 11 lands at the centre.
		float radius = (11f - score) * 0.11f;
		Vector2 hitOffset = new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
		this.airGunTargetPosition.Add(hitOffset);
		this.UpdateUI();
	}

	public Transform areaAnchor;

	public GameObject markerObj;

	public Color markerPrevColor;

	public Color markerCurrentColor;

	public Transform lineOf8Point;

	public Text scoreText;

	private float lengthOf8;

	private float lastPlayerScore;

	private List<Vector2> airGunTargetPosition;
}
