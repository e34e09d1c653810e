/*
 * Fills the bonus stage intro panel when enabled after startup. The title comes from the recent
 * game mode, the reward from AppData for the current stage's try count, and the starting lives
 * from DCConst.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartBonusInfoUI : MonoBehaviour
{
    public Text titleText;
    public Text lifeText;
    public Text rewardText;

    void OnEnable()
    {
        // Before startup, or while no DataClass exists, the texts keep their previous values.
        if (StartFlag.isStart && DataClass.Instance != null)
        {
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        // A mode not listed here keeps the previous title.
        switch(DataClass.Instance.userData.recentGameMode)
        {
            case DCGameMode.AirGun:
                titleText.text = Localization.Get("airgun2");
                          break;
            case DCGameMode.ShotGun:
                titleText.text = Localization.Get("skeetShotgun");

                break;
            case DCGameMode.AirPistol:
                titleText.text = Localization.Get("airPistol2");

                break;            
        }
        rewardText.text = AppData.Instance.GetRewardForBonusStage(DataClass.Instance.gameData.currentStageData.tryNum).ToString();
        lifeText.text = DCConst.bonusGameDefaultHeart.ToString();
    }
}
