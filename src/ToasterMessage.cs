using UnityEngine;
using System.Collections;

/// <summary>
/// Queues messages under storeAnchor and shows them one at a time under displayAnchor, each for 2
/// seconds.
/// </summary>
public class ToasterMessage : MonoBehaviour
{
    public static ToasterMessage Instance;

    public Transform storeAnchor, displayAnchor;

    public GameObject simpleMsgObj, imgMsgObj;

    public Animator anim;

    bool isPoped;
    bool waiting = true;

    void Awake()
    {
        waiting = true;
        // For the first 0.5 s messages only queue; WaitTime then starts popping whatever was
        // queued.
        StartCoroutine(WaitTime());
    }

    void OnEnable()
    {
        // Set on enable, so the most recently enabled instance is the one callers reach.
        Instance = this;
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);

        waiting = false;

        if (storeAnchor.childCount > 0)
        {
            StopAllCoroutines();
            StartCoroutine(PopMessage());
        }
    }

    public void SetSimpleMessage(string msg, string soundName = "")
    {
        var _newMsgObj = Instantiate(simpleMsgObj, storeAnchor.position, Quaternion.identity).GetComponent<MsgSimpleText>();
        _newMsgObj.Init(msg, soundName);

        SetObject(_newMsgObj.transform);
    }

    /// <summary>
    /// Delayed variants create a separate carrier object and do not queue anything here.
    /// </summary>
    public void SetSimpleMessage(string msg, float delayTime, bool isRealTime, string soundName = "")
    {
        var _newMsgObj = new GameObject("newMsg");

        var _msgCmt = _newMsgObj.AddComponent<MsgSimpleTextDelayed>();
        _msgCmt.Init(delayTime, msg, soundName, isRealTime);
    }

    public void SetImageMessage(Sprite spr, string msg, string soundName = "")
    {
        var _newMsgObj = Instantiate(imgMsgObj, storeAnchor.position, Quaternion.identity).GetComponent<ImgMsgText>();
        _newMsgObj.Init(spr, msg, soundName);

        SetObject(_newMsgObj.transform);
    }

    public void SetImageMessage(Sprite spr, string msg, float delayTime, bool isRealTime, string soundName = "")
    {
        var _newMsgObj = new GameObject("newMsg");

        var _msgCmt = _newMsgObj.AddComponent<ImgMsgTextDelayed>();
        _msgCmt.Init(delayTime, spr, msg, soundName, isRealTime);
    }

    public void SetObject(Transform messageObj)
    {
        // At most four messages wait at once: with four already stored, the oldest is destroyed
        // before the new one is added.
        if (storeAnchor.childCount > 3)
        {
            DestroyImmediate(storeAnchor.GetChild(0).gameObject);
        }

        messageObj.SetParent(storeAnchor);
        messageObj.SetAsLastSibling();
        messageObj.localPosition = Vector3.zero;
        messageObj.localScale = Vector3.one;

        // A pop loop already running picks up the new message; a new loop starts only when idle
        // and past the startup wait.
        if (isPoped == false && waiting == false)
        {
            gameObject.SetActive(true);
            // Also cancels a pending end-of-queue cleanup so it cannot destroy the new message.
            StopAllCoroutines();
            StartCoroutine(PopMessage());
        }
    }

    IEnumerator PopMessage()
    {
        while (storeAnchor.childCount > 0)
        {
            transform.SetAsLastSibling();

            // Only one message is displayed; the previous one is removed before the next moves in.
            for (int i = displayAnchor.childCount - 1; i >= 0; i--)
            {
                Destroy(displayAnchor.GetChild(i).gameObject);
            }

            var temp = storeAnchor.GetChild(0);
            temp.SetParent(displayAnchor);
            temp.localPosition = Vector3.zero;
            temp.localScale = Vector3.one;

            isPoped = true;
            anim.Play("pop", 0, 0f);
            temp.SendMessage("PopSound", SendMessageOptions.DontRequireReceiver);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2f));
        }

        // Cleared before the 0.5 s tail, so a message arriving during it restarts popping and
        // cancels this cleanup.
        isPoped = false;
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        for (int i = displayAnchor.childCount - 1; i >= 0; i--)
        {
            Destroy(displayAnchor.GetChild(i).gameObject);
        }
    }
}
