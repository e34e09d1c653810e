using UnityEngine;

public class TimeToQuit : MonoBehaviour
{
    public float quitTime;
    private float startTime;
    public bool ignoreTimeScale;
    bool isCompleted;


    public void Quit()
    {
        GameObjectProvider.Instance.QuitObject(gameObject);
    }

    /// <summary>
    /// Init restarts the clock, so calling it on a live object extends its life.
    /// </summary>
    public void Init(float _destroyTime, bool _disableObject, bool _ignoreTimeScale)
    {
        quitTime = _destroyTime;
        ignoreTimeScale = _ignoreTimeScale;
        isCompleted = false;
        startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        isCompleted = false;
        startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Stops Quit from running again on later frames until the object is re-enabled.
        if (isCompleted) return;

        var timer = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
        // Strictly greater, so a quitTime of 0 quits once any time has passed.
        if (timer - startTime > quitTime)
        {
            isCompleted = true;
            Quit();
        }
    }
}
