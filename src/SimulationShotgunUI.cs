/*
 * Runs the two-clay timing gauges in the shotgun round. Each gauge starts a set time after enable
 * and fills over duration seconds. Once the first start time passes, "CLAY_START" is sent once per
 * enable. The player's fire button and the timeouts share shotCount: a full gauge records a miss
 * only if the shot for that gauge has not yet been taken.
 */
using UnityEngine;

public class SimulationShotgunUI : MonoBehaviour
{
    public Transform gauge1;
    public Transform gauge2;
    public float     startTime1;
    public float     startTime2;
    public float     duration;
    private float    shot1StartTime;
    private float    shot2StartTime;
    private int      shotCount;
    private bool     ready;
    
    void OnEnable()
    {
        ready = false;
        // For example, with startTime1 1, startTime2 3 and duration 2, gauge 1 fills from 1 to 3
        // seconds after enable and gauge 2 fills from 3 to 5.
        shot1StartTime = Time.time + startTime1;
        shot2StartTime = Time.time + startTime2;
        shotCount = 0;
    }
    
    public void ButtonAct_FireScore(int scoreNum)
    {
        DataClass.Instance.gameData.SetPlayerScore(scoreNum);
        // Counting the player's shot stops the matching timeout below from also recording a miss.
        shotCount ++;
        SubGameControl.Instance.fsm.SendEvent ("FIRE");
        SubGameControl.Instance.AnimationChar1st ("shot", 0.0f);
    }
    
    void Update()
    {
        
        if (!ready && Time.time > shot1StartTime)
        {
            ready = true;
            SubGameControl.Instance.fsm.SendEvent("CLAY_START");
        }
        
        float t = Mathf.InverseLerp(shot1StartTime, shot1StartTime + duration, Time.time);
        float t2 = Mathf.InverseLerp(shot2StartTime, shot2StartTime + duration, Time.time);
        gauge1.localScale = new Vector3(t, 1, 1);
        gauge2.localScale = new Vector3(t2, 1, 1);
        // If the first gauge runs out before any shot, a score of 0 is recorded and fire is sent
        // for the player.
        if (t >= 1f && shotCount == 0)
        {
            DataClass.Instance.gameData.SetPlayerScore(0f);
            shotCount ++;
            SubGameControl.Instance.fsm.SendEvent ("FIRE");
        }
        // "CLAY_TIME_OVER" is sent only from this branch, which runs when the second gauge runs
        // out after exactly one shot.
        if (t2 >= 1f && shotCount == 1)
        {
            DataClass.Instance.gameData.SetPlayerScore(0f);
            shotCount ++;
            SubGameControl.Instance.fsm.SendEvent ("FIRE");
            SubGameControl.Instance.fsm.SendEvent("CLAY_TIME_OVER");
        }
    }
}
