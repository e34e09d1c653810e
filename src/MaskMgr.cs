using UnityEngine;

/// <summary>
/// Full-screen blocker that stops touches while an interstitial ad is up; reached through the static
/// _Instance.
/// </summary>
public class MaskMgr : MonoBehaviour
{
    public static MaskMgr _Instance;

    public GameObject mask;

    void Awake()
    {
        _Instance = this;
    }

    public void Show()
    {
        mask.SetActive(true);
    }

    public void Hide()
    {
        mask.SetActive(false);
    }
}
