/*
 * Blends an Image between startColor and endColor every frame, using animCurve evaluated at the
 * seconds since the last enable or OnRefresh as the blend factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCColorAnim : MonoBehaviour
{
  public Image img;

  public AnimationCurve animCurve;

  private float startTime;

  public Color startColor;

  public Color endColor;

  void OnEnable()
  {
    startTime = Time.time;
    
    if (img == null)
    {
      img = GetComponent<Image>();
    }
  }

  void Update()
  {
    img.color = Color.Lerp(startColor, endColor, animCurve.Evaluate(Time.time - startTime));
  }

  /// <summary>
  /// Restarts the timeline and applies the curve value at time zero at once, without waiting for
  /// the next Update.
  /// </summary>
  public void OnRefresh()
  {
    startTime = Time.time;
    img.color = Color.Lerp(startColor, endColor, animCurve.Evaluate(Time.time - startTime));
  }
}
