/*
 * Keeps an off-screen pointer for each registered clay target. ClayPoint calls SetClay and
 * RemoveClay as clays are enabled and disabled. Every frame, Update projects each clay through the
 * main camera into canvas-centred coordinates. When a clay's x is outside the canvas width, the
 * indicator with the same list index is pinned to the left or right canvas edge at the clay's
 * height and mirrored to face it. Otherwise that indicator is hidden. Indicators beyond the last
 * registered clay are also hidden. The lists clay, clayTransform and claySide stay index-aligned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClayIndicator : MonoBehaviour
{
    public RectTransform[] indicator;
    public Transform[] indicatorDir;
    GameObject[] indicatorObj;
    List<GameObject> clay;
    List<Transform> clayTransform;
    /// <summary>
    /// Holds 1 if the clay was right of the canvas centre when it was registered, and 0 otherwise.
    /// </summary>
    List<int> claySide;

    public static ClayIndicator Instance;

    RectTransform canvas;

    void Awake()
    {
        clay = new List<GameObject>();
        clayTransform = new List<Transform>();
        claySide = new List<int>();
        indicatorObj = new GameObject[indicator.Length];
        for (int i = 0; i < indicator.Length; i++)
        {
            indicatorObj[i] = indicator[i].gameObject;
        }
        Instance = this;
    }

    void OnEnable()
    {
        // The canvas is found by tag on every enable. SetClay and Update read its sizeDelta, so
        // they rely on OnEnable having run first.
        canvas = GameObject.FindGameObjectWithTag("UICanvas").GetComponent<RectTransform>();
        for (int i = 0; i < indicator.Length; i++)
        {
            indicatorObj[i].SetActive(false);
        }
    }

    public void SetClay(GameObject clayObject)
    {
        this.clay.Add(clayObject);
        this.clayTransform.Add(clayObject.transform);
        Vector3 viewpotPos = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(clayObject.transform.position);
        // Viewport x runs from 0 to 1 across the screen. With a canvas 1920 wide, viewport 0.75
        // becomes 0.75*1920 - 960 = 480, so the origin sits at the canvas centre.
        Vector2 pos = new Vector2(viewpotPos.x * canvas.sizeDelta.x - canvas.sizeDelta.x * 0.5f, viewpotPos.y * canvas.sizeDelta.y - canvas.sizeDelta.y * 0.5f);
        this.claySide.Add(pos.x > 0 ? 1 : 0);
    }

    public void RemoveClay(GameObject clayObject)
    {
        // Removing by a single index keeps the three lists aligned. A clay that was never
        // registered gets IndexOf -1 and is ignored.
        int index = this.clay.IndexOf(clayObject);
        if (index >= 0)
        {
            this.clay.RemoveAt(index);
            this.clayTransform.RemoveAt(index);
            claySide.RemoveAt(index);
        }
    }

    void Update()
    {
        Vector2 pos;
        for (int i = 0; i < clay.Count; i++)
        {
            Vector3 viewpotPos = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(clayTransform[i].position);
            pos = new Vector2(viewpotPos.x * canvas.sizeDelta.x - canvas.sizeDelta.x * 0.5f, viewpotPos.y * canvas.sizeDelta.y - canvas.sizeDelta.y * 0.5f);
            // On screen means strictly between -width/2 and +width/2. Any viewport x below 0 or
            // above 1 falls outside this range.
            if (pos.x < canvas.sizeDelta.x * 0.5f && pos.x > -canvas.sizeDelta.x * 0.5f)
            {
                indicatorObj[i].SetActive(false);
                continue;
            }
            indicatorObj[i].SetActive(true);

            // A negative x scale mirrors the pointer and its direction child so they face the left
            // edge.
            indicator[i].localScale = pos.x < 0 ? new Vector3(-1, 1, 1) : Vector3.one;
            indicatorDir[i].localScale = pos.x < 0 ? new Vector3(-1, 1, 1) : Vector3.one;

            if (pos.x > 0)
            {
                indicator[i].anchoredPosition = new Vector2(canvas.sizeDelta.x * 0.5f, pos.y);
            }
            else
            {
                indicator[i].anchoredPosition = new Vector2(-canvas.sizeDelta.x * 0.5f, pos.y);
            }
        }

        // Starts at the first index with no clay, so no stale pointer stays visible after a
        // removal.
        for (int i = clay.Count; i < indicator.Length; i++)
        {
            indicatorObj[i].gameObject.SetActive(false);
        }
    }
}
