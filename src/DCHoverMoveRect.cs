/*
 * Hovers the object along ten random local-space points around a rest position with an iTween
 * ping-pong loop. The rest position is captured in Awake, and again on each enable when
 * initPosEveryEnable is set. There are no y limits and no deferred capture.
 */
using UnityEngine;
/// <summary>
/// RectTransform version of the hover; the rest position is the local position that the path is
/// applied to.
/// </summary>
public class DCHoverMoveRect : MonoBehaviour
{
    private Vector3 initPos;
    public bool initPosEveryEnable = false;
    public float range = 5.0f;
    public float speed = 0.5f;
    public bool x = false;
    public bool y = true;
    public bool z = false;

    void Awake()
    {
        initPos = transform.localPosition;
    }

    void OnEnable()
    {
        // Re-reading here picks up any position the object was moved to while it was disabled.
        // Otherwise every enable hovers around the Awake position.
        if (initPosEveryEnable)
            initPos = transform.localPosition;

        // Stopping first keeps a previous tween from running alongside the new one.
        iTween.Stop(gameObject);
        MoveAnim();
    }

    Vector3[] GetLoopPath(int pointCount)
    {
        Vector3[] ret = new Vector3[pointCount];

        for (int i = 0; i < pointCount; i++)
        {
            // Each enabled axis gets an independent offset in [-range, range]. With range 5, a y
            // point could be initPos.y + 3.2.
            ret[i] = initPos + new Vector3(x == false ? 0 : Random.Range(-range, range),
                                        y == false ? 0 : Random.Range(-range, range),
                                        z == false ? 0 : Random.Range(-range, range));
        }
        

        return ret;
    }

    void MoveAnim()
    {
        // 랜덤로 움직인다.
        iTween.MoveTo(gameObject, iTween.Hash("movetopath", false, "islocal",true,
                                                            "speed", speed, "easetype", iTween.EaseType.linear,
                                                            "looptype", iTween.LoopType.pingPong, // pingpong
                                                            "path", GetLoopPath(10)));
    }
}
