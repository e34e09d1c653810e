using System;
using UnityEngine;

public class UnityAdsHandler : MonoBehaviour
{
    const string rewarded_video_id = "rewardedVideo";

    public static UnityAdsHandler Instance;

    public string android_game_id;
    public string ios_game_id;

    Action<bool> rewardAction;

    void Awake()
    {
        // Only the first instance survives, and none survives until StartFlag.isStart is true.
        if (Instance != null || StartFlag.isStart == false)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        // Only the Android id is checked.
        if (string.IsNullOrEmpty(android_game_id))
        {
            Debug.Log("No UnityAds ID!");
        }
    }

    public void ShowRewardedAd(Action<bool> handler = null)
    {
        rewardAction = handler;

        // Grants the reward immediately with true and shows no ad; a null handler does nothing.
        if (rewardAction != null) rewardAction(true);
    }

    public bool IsReady()
    {
        // Always reports ready.
        return true;
    }
}
