/*
 * Shop row for upgrading one boost. It draws filled marks for the levels owned, shows the next
 * cost or MAX, and shows the effect value. A purchase consumes the cost, raises the level, plays
 * an effect, refreshes the row and saves the user data.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostUI : MonoBehaviour
{
    public string boostId;
    public Image[] upgradeMarkObj;
    public DCCostControl cost;
    public Text nextLevelEffectText;
    public GameObject upEffectPrefab;

    /// <summary>
    /// Cached on enable; ButtonAct_Boost relies on it having been set.
    /// </summary>
    BoostStatic boostStatic;

    void OnEnable()
    {
        if (StartFlag.isStart == false || DataClass.Instance == null) {
            return;
        }

        boostStatic = BoostStatic.dict[boostId];
        UpdateUI();
    }

    void UpdateUI()
    {
        int level = DataClass.Instance.gameData.GetBoostLevel(boostId);

        for (int i = 0; i < upgradeMarkObj.Length; i++) {
            // Marks below the level are solid black and the rest are faded. For example, level 2
            // with five marks shows the first two in black.
            upgradeMarkObj[i].color = level <= i ? new Color(0f, 0f, 0f, 0.3f) : Color.black;
        }

        // The maximum level equals the number of cost entries, and at that level the cost icon is
        // hidden.
        if (level >= boostStatic.boostCost.Length) {
            cost.amountText.text = "MAX    ";
            cost.costType.gameObject.SetActive(false);
        }
        else {
            cost.costType.gameObject.SetActive(true);
            cost.Cost = boostStatic.boostCost[level];
        }

        nextLevelEffectText.text =
            string.Format(boostStatic.isPercentage ? "{0:+0;-#}%" : "{0:+0;-#}", boostStatic.boostValue[Mathf.Max(0, level - 1)]);
        nextLevelEffectText.color = level == 0 ? new Color(0f, 0f, 0f, 0.5f) : Color.black;
    }

    public void ButtonAct_Boost()
    {
        int level = DataClass.Instance.gameData.GetBoostLevel(boostId);

        if (level >= boostStatic.boostCost.Length) {
            return;
        }

        UserData userData = DataClass.Instance.userData;
        // ConsumeCost returns false when the player cannot pay, which sends the flow to the
        // not-enough-credit dialog.
        if (userData.ConsumeCost(boostStatic.boostCost[level])) {
            DCUtility.soundPopAtOrigin("buy", false);
            DataClass.Instance.gameData.SetBoostLevel(boostId, level + 1);
            if(upEffectPrefab != null) {
                GameObject effectObj = PrefabProvider.Instance.InstancePrefab(upEffectPrefab, null, "UIAnchor");
                // The effect appears slightly to the left of this row.
                effectObj.transform.position = transform.position + new Vector3(-0.5f, 0f, 0f);
            }
            UpdateUI();

            // Saves only after a successful purchase, so failed attempts write nothing.
            DataClass.Instance.SaveUserData();
        }
        else {
            NotEnoughCredit.PopNotEnoughDlg(boostStatic.boostCost[level]);
        }
    }
}
