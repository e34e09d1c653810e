using UnityEngine;

/// <summary>
/// Turns the first touch, or the left mouse button in the editor, into world points through camUI
/// and raises begin, move and end.
/// </summary>
public class TouchHandler : MonoBehaviour
{
    public static TouchHandler Instance;

    bool touchStart;

    public Camera camUI;

    Vector2 touchPos, dragPos;

    public DCAction<Vector2> OnTouchBegin;
    public DCAction<Vector2> OnTouchMove;
    public DCAction<Vector2> OnTouchEnd;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        // In the editor only the mouse is read; touches are ignored.
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0) && !touchStart)
            {
                touchStart = true;
                // Using nearClipPlane as z gives a point on the near plane; only x and y are
                // passed on.
                StartTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
            else if (Input.GetMouseButton(0) && touchStart)
            {
                DragTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
            else if (Input.GetMouseButtonUp(0) && touchStart)
            {
                touchStart = false;
                EndTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
        }
        else if (Input.touchCount > 0)
        {

            // Only the first touch is followed. Began always restarts, even mid-touch, and
            // stationary frames raise nothing.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                touchStart = true;
                StartTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
            }
            else if (Input.touches[0].phase == TouchPhase.Moved && touchStart)
            {
                DragTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
            }
            else if (Input.touches[0].phase == TouchPhase.Ended && touchStart)
            {
                touchStart = false;
                EndTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
            }
        }
        else if (touchStart)
        {
            touchStart = false;
            EndTouch(Vector2.zero);
        }
    }

    void StartTouch(Vector2 pos)
    {
        touchPos = pos;
        OnTouchBegin.doAction(pos);
    }

    void DragTouch(Vector2 pos)
    {
        dragPos = pos;
        OnTouchMove.doAction(pos);
    }

    void EndTouch(Vector2 pos)
    {
        OnTouchEnd.doAction(pos);
    }
}
