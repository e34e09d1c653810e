/*
 * On every enable, writes sortingLayerName to the Renderer on this GameObject, which must have
 * one.
 */
using UnityEngine;

public class DCCanvasToLayer : MonoBehaviour
{
  public CanvasRenderer canvas;

  public string sortingLayerName;

  void Awake()
  {
    if (canvas == null)
    {
      canvas = gameObject.GetComponent<CanvasRenderer>();
    }
  }

  void OnEnable()
  {
    gameObject.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
  }
}
