/*
 * Fills the qualifying stage intro panel when enabled after startup. It sets the stage label,
 * target score and clear reward, plus the title and picture for the recent game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartInfoUI : MonoBehaviour
{
    public Text titleText;
    public Text stageNumText;
    public Text targetScoreText;
    public Text rewardNumText;
    public Image gameModeImage;
    public Sprite airgunGameSprite;
    public Sprite shotgunGameSprite;
    public Sprite airpistolGameSprite;

    void OnEnable()
    {
        if (StartFlag.isStart && DataClass.Instance != null)
        {
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        UserData userData = DataClass.Instance.userData;
        GameData gameData = DataClass.Instance.gameData;
        SeasonStatic seasonStatic = DataClass.Instance.gameData.currentSeasonStatic;

        // The label is the group and the stage, both counted from 1, skipping the final round's
        // slot. For example, recent stage 15 gives match 2 and stage 6, shown as "2-5".
        int stageNum = userData.GetRecentStageNum() % 10 + 1;
        int matchNum = userData.GetRecentStageNum() / 10 + 1;

        if(stageNum > 3)
        {
            stageNum--;//결선 라운드가 3에 있으므로
        }

        stageNumText.text = string.Format("{0} {1}-{2}", Localization.Get("qualify"), matchNum, stageNum);
        // The target score is looked up with the raw stage number, not the displayed one.
        targetScoreText.text = string.Format("{0}  <size=60>{1}</size>", Localization.Get("targetScore"), gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum()));
        rewardNumText.text = seasonStatic.clearReward.amount.ToString();

        // A mode outside these three cases leaves the title and the image unchanged.
        switch(userData.recentGameMode)
        {
            case DCGameMode.AirGun:
                titleText.text = Localization.Get("airgun");
                gameModeImage.sprite = this.airgunGameSprite;
                break;
            case DCGameMode.ShotGun:
                titleText.text = Localization.Get("skeetShotgun");
                gameModeImage.sprite = this.shotgunGameSprite;
                break;
            case DCGameMode.AirPistol:
                titleText.text = Localization.Get("airPistol");
                gameModeImage.sprite = this.airpistolGameSprite;
                break;            
        }
    }
}
