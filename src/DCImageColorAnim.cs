/*
 * Tints an Image from startColor toward endColor by a curve of seconds since enabling, using
 * scaled or unscaled time. OnRefresh restarts the clock and applies the curve's value at zero
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCImageColorAnim : MonoBehaviour
{
    public Image img;
    public AnimationCurve animCurve;
    public Color startColor;
    public Color endColor;
    private float startTime;
    public bool ignoreTimeScale = false;

    void OnEnable()
    {
        startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
        if (img == null)
        {
            img = gameObject.GetComponent<Image>();
        }
    }

    void Update()
    {
        // The curve output is the Lerp factor. Color.Lerp clamps it to the range 0 to 1, so curve
        // values outside that range hold an end color.
        float t = animCurve.Evaluate((ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) - startTime);
        img.color = Color.Lerp(startColor, endColor, t);
    }


    public void OnRefresh()
    {
        startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
        float t = animCurve.Evaluate((ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) - startTime);
        img.color = Color.Lerp(startColor, endColor, t);
    }

}
