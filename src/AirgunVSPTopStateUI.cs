/*
 * Shows the player's latest shot on a top-down target panel: it picks an animator clip by score,
 * writes the score as text, and places recent hit markers relative to an anchor. Awake clears the
 * anchor and measures the panel's ring length once. UpdateUI runs after a shot, reads the shared
 * game data, and scales the newest hit position into that length.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirgunVSPTopStateUI : MonoBehaviour
{
    public Transform areaAnchor;
    public GameObject markerObj;
    public Color markerPrevColor;
    public Color markerCurrentColor;
    public Transform lineOf8Point;
    public Text scoreText;
    /// <summary>
    /// Local distance from the anchor to the ring point. A real hit offset of magnitude 0.2 maps
    /// onto exactly this length.
    /// </summary>
    float lengthOf8;

    void Awake()
    {
        areaAnchor.Clear();
        lengthOf8 = Vector3.Distance(areaAnchor.localPosition, lineOf8Point.localPosition);
    }

    void OnEnable()
    {
        scoreText.text = "0";
    }

    public void QuitMarker()
    {
        GameObjectProvider.Instance.QuitObject(gameObject);
    }

    public void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;
        // A score of 10.5 or more plays the stronger clip. For example, 10.4 plays "hit1" and 10.5
        // plays "hit2".
        if (gameData.lastPlayerScore >= 10f+0.5f) {
            GetComponent<Animator>().Play("hit2", 0, 0);
        }
        else {
            GetComponent<Animator>().Play("hit1", 0, 0);
        }
        scoreText.text = gameData.lastPlayerScore.ToString("0.0");

        if (gameData.airGunTargetPosition != null 
            && gameData.airGunTargetPosition.Count > 0) {

            // The previous newest marker is recoloured as an old one, and once three markers exist
            // the oldest is destroyed, so only the last few shots stay visible.
            if (areaAnchor.childCount > 0) {
                areaAnchor.GetChild(areaAnchor.childCount - 1).GetComponent<Image>().color = markerPrevColor;
            }
            if (areaAnchor.childCount > 2) {
                Destroy(areaAnchor.GetChild(0).gameObject);
            }

            Vector2 pos = gameData.airGunTargetPosition[gameData.airGunTargetPosition.Count - 1];
            // Hits farther than 0.2 from the centre get no marker. For example, (0.1, 0) with
            // lengthOf8 = 200 is placed at (100, 0).
            if (pos.magnitude <= 0.2f) {
                pos = pos * lengthOf8 / 0.2f;
                Transform marker = Instantiate(markerObj).transform;
                marker.gameObject.SetActive(true);
                marker.SetParent(areaAnchor);
                marker.localPosition = pos;
                marker.localScale = Vector3.one;
                marker.localRotation = Quaternion.identity;
                marker.GetComponent<Image>().color = markerCurrentColor;
            }
        }
    }
}
