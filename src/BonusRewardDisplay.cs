/*
 * On enable, shows the bonus stage coin reward for the current stage's try count, followed by a
 * smaller localized "coin" label; for example, tryNum 1 shows 10. It skips this until startup data
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusRewardDisplay : MonoBehaviour
{
    public Text rewardText;

    void OnEnable()
    {
        if (StartFlag.isStart == false || DataClass.Instance == null) {
            return;
        }

        UpdateUI();
    }

    void UpdateUI()
    {
        rewardText.text = string.Format("{0} <size=36>{1}</size>", AppData.Instance.GetRewardForBonusStage(DataClass.Instance.gameData.currentStageData.tryNum), Localization.Get("coin"));
    }
}
