/*
 * Counts down the bonus round each frame and shows whole seconds with hundredths. The background
 * switches to the warning colour at five seconds or less, and a tick sound plays as each whole
 * second from five passes. When the time reaches zero while the sub-game is in "aim", it sends
 * TIMEOVER.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusTimeUI : MonoBehaviour 
{
    public Text timeText;
    public Color normalColor;
    public Color warnColor;
    public Image bgImage;

    float oldTime;
    float startTime;
    float fullTime = DCConst.bonusFullTime;
    int soundTime = 5;

    void Awake()
    {
        fullTime = DCConst.bonusFullTime;
    }
    void OnEnable()
    {
        soundTime = 5;
        startTime = Time.time;
    }

    void Update()
    {
        
        float time = Mathf.Clamp(fullTime - (Time.time - startTime), 0, fullTime);
        // Turns the fractional part into hundredths. For example, 7.368 gives 36 and displays as
        // "7.36".
        int ms = Mathf.FloorToInt(((time - (int)time) * 100));

        if (time >= 10f) {
            timeText.text = string.Format("{0}.<size=70>{1:00}</size>", (int)time, ms);
        }
        else {
            // The leading space pads single-digit seconds so they line up with two-digit values.
            timeText.text = string.Format(" {0}.<size=70>{1:00}</size>", (int)time, ms);
        }
        bgImage.color = time > 5f ? normalColor : warnColor;


        // Each crossing of the threshold plays one tick and lowers the threshold, which gives
        // ticks at 5, 4, 3, 2, 1 and 0.
        if(oldTime > soundTime && time <= soundTime) {
            soundTime--;
            DCUtility.soundPopAtOrigin("ready", false);
        }
        oldTime = time;

        // The clamp lets the time reach exactly zero, and the state check stops TIMEOVER from
        // being sent again once the machine has left "aim".
        if(time == 0f && SubGameControl.Instance.fsm.ActiveStateName == "aim") {
            SubGameControl.Instance.fsm.SendEvent("TIMEOVER");
        }
    }
}
