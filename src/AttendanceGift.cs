/*
 * Attendance gift panel that shows the bucks reward and offers an optional rewarded video. When
 * the video finishes, it adds 10 bucks, saves the user data, hides the ad button and shows a
 * larger reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttendanceGift : MonoBehaviour
{
    public Text rewardText;
    public Button freeAdBtn;

    void OnEnable()
    {
        rewardText.text = string.Format("+{0}", DCConst.attendanceGiftBucks);
        // The ad button is clickable only when a video is already loaded at the moment the panel
        // is enabled.
        freeAdBtn.interactable = ADSController.IsVideoReady();
    }

    void OnDisable()
    {
    }

    public void ButtonAct_AdRward()
    {
        // Readiness is checked again inside the callback, since the video state may change between
        // enabling and pressing.
        UnityCallSDK.Instance.UniversalAds("51", delegate {

            if (ADSController.IsVideoReady()) {
                // A loading overlay stays up while the video plays and is removed in the result
                // callback, whether the video succeeded or failed.
                GameObjectProvider.Instance.StartupObject("loading", null);
                ADSController.ShowVideo(delegate(bool success) {
                    GameObjectProvider.Instance.QuitObject("loading");
                    if (success) {
                        DataClass.Instance.userData.Bucks += 10;
                        DataClass.Instance.SaveUserData();
                        freeAdBtn.gameObject.SetActive(false);
                        rewardText.text = string.Format("+{0}", 20);
                    }
                    else {
                        ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);
                    }
                });
            }
            else {
                ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
            }
        });
    }
}
