/*
 * Shows gameData's last score with one decimal and marks the latest air-gun hit on a target image.
 * It keeps the newest marker in markerCurrentColor and at most two older ones in markerPrevColor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AirgunTopStateUI : MonoBehaviour
{
	private void Awake()
	{
		this.areaAnchor.Clear();
		// lengthOf8 is the on-screen distance that a hit offset of 0.2 maps to.
		this.lengthOf8 = Vector3.Distance(this.areaAnchor.localPosition, this.lineOf8Point.localPosition);
	}

	private void OnEnable()
	{
		this.UpdateUI();
	}

	public void QuitMarker()
	{
		GameObjectProvider.Instance.QuitObject(base.gameObject);
	}

	public void UpdateUI()
	{
		GameData gameData = DataClass.Instance.gameData;
		this.scoreText.text = gameData.lastPlayerScore.ToString("0.0");
		if (gameData.airGunTargetPosition != null && gameData.airGunTargetPosition.Count != 0)
		{
			if (this.areaAnchor.childCount > 0)
			{
				this.areaAnchor.GetChild(this.areaAnchor.childCount - 1).GetComponent<Image>().color = this.markerPrevColor;
			}
			// Destroy takes effect at the end of the frame, so with three markers the oldest goes
			// and the new one brings the count back to three.
			if (this.areaAnchor.childCount > 2)
			{
				UnityEngine.Object.Destroy(this.areaAnchor.GetChild(0).gameObject);
			}
			Vector2 vector = gameData.airGunTargetPosition[gameData.airGunTargetPosition.Count - 1];
			if (vector.magnitude <= 0.2f)
			{
				// Example: lengthOf8 100 and hit (0.1, 0) give a marker at (50, 0). Offsets beyond
				// 0.2 get no marker.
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

	public Transform areaAnchor;

	public GameObject markerObj;

	public Color markerPrevColor;

	public Color markerCurrentColor;

	public Transform lineOf8Point;

	public Text scoreText;

	private float lengthOf8;
}
