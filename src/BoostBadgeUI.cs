/*
 * Shows badges for boosts whose level is above zero, packing the active ones into the boostPoint
 * slots in order and hiding the rest. It refreshes on enable and whenever game data reports a
 * boost level change, and it unsubscribes on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostBadgeUI : MonoBehaviour
{
    /// <summary>
    /// boostId, boostAnchor and boostNumText are parallel arrays read with the same index.
    /// </summary>
    public string[] boostId;
    public Transform[] boostPoint;
    public GameObject[] boostAnchor;
    public Text[] boostNumText;

    void OnEnable()
    {
        if(StartFlag.isStart == false || DataClass.Instance == null) {
            return;
        }

        UpdateUI();
        DataClass.Instance.gameData.OnBoostLevelChange.OnAction += OnBoostChange;
    }
    void OnDisable()
    {
        if(StartFlag.isStart == false || DataClass.Instance == null) {
            return;
        }

        DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= OnBoostChange;
    }

    void OnBoostChange(string name, int level)
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;

        // Counts the slots filled so far. For example, boosts at levels 0, 2 and 1 put the second
        // boost in slot 0 and the third in slot 1.
        int activePoint = 0;
        for (int i = 0; i < boostId.Length; i++) {
            if(gameData.GetBoostLevel(boostId[i]) > 0) {
                // Once the slots run out, further active boosts are not shown, repositioned or
                // updated.
                if(activePoint < boostPoint.Length) {
                    boostAnchor[i].SetActive(true);
                    boostNumText[i].text = gameData.GetBoostLevel(boostId[i]).ToString();
                    boostAnchor[i].transform.localPosition = boostPoint[activePoint++].localPosition;
                }
            }
            else {
                boostAnchor[i].SetActive(false);
            }
        }
    }
}
