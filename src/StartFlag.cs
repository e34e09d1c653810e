/*
 * The static isStart flag records that the first StartFlag has woken. Later copies destroy their
 * GameObject, and quitting clears the flag.
 */
using UnityEngine;

public class StartFlag : MonoBehaviour {
    public static bool _isStart;
    public static bool isStart
    {
        get
        {
            return _isStart;
        }
        set
        {
            _isStart = value;
        }
    }
    void Awake()
    {
        // Only the first Awake keeps its object, so the flag is set once per run.
        if (!isStart)
        {
            isStart = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnApplicationQuit()
    {
        isStart = false;
    }
}
