using UnityEngine;

/// <summary>
/// After destroyTime seconds, shows msg with spr as an image toaster message, then releases this
/// object.
/// </summary>
public class ImgMsgTextDelayed : MonoBehaviour
{

    public float destroyTime;
    public Sprite spr;
    public string msg;
    public string sound;

    float startTime;
    bool isCompleted;
    bool isRealTime;

    public void Quit()
    {
        GameObjectProvider.Instance.KillObject(gameObject);
    }

    public void Init(float _destroyTime, Sprite _spr, string _msg, string _sound, bool _isRealTime = false)
    {
        this.destroyTime = _destroyTime;
        this.spr = _spr;
        this.msg = _msg;
        this.sound = _sound;
        this.isRealTime = _isRealTime;
        this.isCompleted = false;

        // Real time ignores Time.timeScale, so the delay still runs while the game is paused.
        if (this.isRealTime)
        {
            this.startTime = Time.realtimeSinceStartup;
        }
        else
        {
            this.startTime = Time.time;
        }
    }

    private void OnEnable()
    {
        // Re-enabling resets the timer and the completion flag.
        isCompleted = false;

        if (this.isRealTime)
        {
            this.startTime = Time.realtimeSinceStartup;
        }
        else
        {
            this.startTime = Time.time;
        }
    }

    void Update()
    {
        if (!isCompleted)
        {
            if ((isRealTime && Time.realtimeSinceStartup - startTime > destroyTime) ||
                (!isRealTime && Time.time - startTime > destroyTime))
            {
                // Set first so the message is sent only once.
                isCompleted = true;

                ToasterMessage.Instance.SetImageMessage(spr, msg, sound);

                Quit();
            }
        }
    }
}
