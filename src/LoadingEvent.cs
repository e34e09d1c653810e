using UnityEngine;

/// <summary>
/// Marks the loading page as active while enabled; DataClass.Instance must exist in both callbacks.
/// </summary>
public class LoadingEvent : MonoBehaviour
{
    void OnEnable()
    {
        DataClass.Instance.gameData.isLoadingPage = true;
    }

    void OnDisable()
    {
        DataClass.Instance.gameData.isLoadingPage = false;
    }
}
