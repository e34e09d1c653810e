/*
 * Hides the assigned obj every time this component is enabled.
 */
using UnityEngine;

public class DCCheatMsgEnable : MonoBehaviour
{

  public GameObject obj;

  void OnEnable()
  {
    obj.SetActive(false);
  }
}
