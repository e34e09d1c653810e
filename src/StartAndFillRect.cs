/*
 * RectToFill stretches this RectTransform over its parent's whole area, adds extendSize to both
 * dimensions, and centers it at unit scale.
 */
using UnityEngine;

public class StartAndFillRect : MonoBehaviour {
    public float extendSize;
    void RectToFill()
    {
        RectTransform rt = transform as RectTransform;
        rt.sizeDelta = new Vector2(extendSize, extendSize);
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1);
        rt.localPosition = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.pivot = Vector2.one * 0.5f;
    }
}
