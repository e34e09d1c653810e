/*
 * Runs the bonus round timer: a gauge fills over duration seconds, and each time it fills the
 * player loses a heart and the timer restarts. When the heart count reaches 0 the "GAMEOVER" event
 * is sent. Firing records the score, costs a heart on a score of 0, restarts the timer and sends
 * "FIRE".
 */
using UnityEngine;

public class SimulationBonusUI : MonoBehaviour
{
    public Transform gaugeImage;
    public float     duration;

    private float    startTime;

    void OnEnable()
    {
        startTime = Time.time;
    }

    public void ButtonAct_FireScore(int scoreNum)
    {
        DataClass.Instance.gameData.SetPlayerScore(scoreNum);
        if (scoreNum == 0)
        {
            DataClass.Instance.gameData.BonusGameHeart --;
        }
        startTime = Time.time;
        SubGameControl.Instance.fsm.SendEvent ("FIRE");
    }

    void Update()
    {
        // InverseLerp clamps to 0 to 1, so with a duration of 4, a time 2 seconds after the start
        // gives 0.5, which means a half-width gauge.
        float t = Mathf.InverseLerp(startTime, startTime + duration, Time.time);
        gaugeImage.localScale = new Vector3(t, 1, 1);
        if (t >= 1f)
        {
            DataClass.Instance.gameData.BonusGameHeart --;
            // The check is for exactly 0, and it runs only on this timeout path.
            if (DataClass.Instance.gameData.BonusGameHeart == 0)
            {
                SubGameControl.Instance.fsm.SendEvent ("GAMEOVER");
            }
            startTime = Time.time;
        }
    }
}
