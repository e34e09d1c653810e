/*
 * In-game button for one named boost. It shows the effect value for the current level, and a
 * marker when that level is above zero. Pressing it opens the boost dialog while upgrades remain.
 * While enabled it listens for boost level changes but refreshes only for its own boost.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostInGameUI : MonoBehaviour
{
    public string boostName;
    public Text effectText;
    public GameObject btnObj;
    public GameObject boostOkObject;

    void OnEnable()
    {
        if (DataClass.Instance != null && StartFlag.isStart) {
            DataClass.Instance.gameData.OnBoostLevelChange.OnAction += OnBoostLevelChange;
            UpdateUI();
        }
    }

    void OnDisable()
    {
        if (DataClass.Instance != null && StartFlag.isStart) {
            DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= OnBoostLevelChange;
        }
    }

    void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;
        // Throws if boostName is not registered in BoostStatic.dict.
        BoostStatic boost = BoostStatic.dict[boostName];

        int level = gameData.GetBoostLevel(boostName);
        boostOkObject.SetActive(level > 0);
        btnObj.SetActive(true);
        // The level is clamped into the boostValue range. The format gives positive and zero
        // values a "+" and negative ones a "-", so a percentage value of 5 shows as "+5%".
        effectText.text = string.Format(boost.isPercentage ? "{0:+0;-#}%" : "+{0:+0;-#}", boost.boostValue[Mathf.Clamp(level, 0, boost.boostValue.Length - 1)]);
    }

    void OnBoostLevelChange(string boostName, int level)
    {
        // The event fires for every boost, so changes to other boosts are ignored.
        if(this.boostName != boostName) {
            return;
        }
        UpdateUI();
    }

    public void ButtonSelect()
    {
        GameData gameData = DataClass.Instance.gameData;
        BoostStatic boost = BoostStatic.dict[boostName];

        int level = gameData.GetBoostLevel(boostName);
        // The dialog opens only while the level is below the number of values, so pressing at the
        // top level does nothing.
        if (level < boost.boostValue.Length) {
            DialogueBoost diag = PrefabProvider.Instance.InstancePrefab("dlgBoost", null, "UIAnchor").GetComponent<DialogueBoost>();
            diag.Init(boostName);
        }
    }
}
