using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down from maxTime and, when it runs out, restarts the count and triggers the action for
/// the selected game mode.
/// </summary>
public class TimeLimitUI : MonoBehaviour
{
    public float maxTime; // 전체 차지 시간
    private float currentTime;

    public UnityEngine.UI.Extensions.UICircle gauge;
    public Image gaugeFill;
    public Text timeText;
    public bool isReload;


    void OnEnable()
    {
        // After a reload, one enable keeps the remaining time instead of restarting it; the flag
        // is cleared so the next enable resets again.
        if (isReload)
        {
            isReload = false;
            return;
        }
        currentTime = maxTime;
    }
    void Start()
    {
    }

    void Update()
    {
        if (currentTime > 0f)
        {
            currentTime -= Time.deltaTime;
            // Taken before the reset below, so on the firing frame the gauge shows empty rather
            // than full.
            var maxPercent = currentTime / maxTime;
            if (currentTime <= 0f)
            {
                currentTime = maxTime;
                switch(DataClass.Instance.gameData.selectedGameMode)
                {
                    case DCGameMode.AirGun:
                        SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                        SubGameControl.Instance.GameFire();
                        break;

                    case DCGameMode.ShotGun:
                        // ShotGun only starts aiming here; it does not fire.
                        SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                        break;

                    case DCGameMode.AirPistol:
                        SubGameControl.Instance.fsm.SendEvent("AIMSTART");
                        SubGameControl.Instance.GameFire();
                        break;
                }
            }

            // Hundredths, truncated: 3.456 s shows as "3" and ".45".
            var ms = (int)((currentTime - (int)(currentTime)) * 100);
            timeText.text = string.Format("{0}<size=22>.{1:00}</size>", (int)currentTime, ms);
            gaugeFill.fillAmount = maxPercent;
        }
    }
}
