/*
 * Flips a target on or off through GameObjectProvider when the button acts, where the target can
 * be found by name, given directly, or both, each flipped by its own activeSelf. OnEnable and
 * OnDisable can start or quit the targets along with this component's enable state, and no
 * siblings are touched.
 */
using UnityEngine;

public class DCButtonToToggleObject : DCButtonToAction
{

  public GameObject toggelObject;

  public string toggleObjectName;

  public string arg;

  public bool enableTogether;

  public bool disableTogether;

  public bool startAndDisable;

  /// <summary>
  /// enableTogether wins when both flags are set: the targets start with arg; startAndDisable alone
  /// quits them.
  /// </summary>
  void OnEnable()
  {
    if (enableTogether || startAndDisable)
    {
      if (enableTogether)
      {
        GameObjectProvider.Instance.StartupObject(toggleObjectName, arg);
        GameObjectProvider.Instance.StartupObject(toggelObject, arg);
      }
      else
      {
        GameObjectProvider.Instance.QuitObject(toggleObjectName);
        GameObjectProvider.Instance.QuitObject(toggelObject);
      }
    }
  }

  void OnDisable()
  {
    if (disableTogether)
    {
      GameObjectProvider.Instance.QuitObject(toggleObjectName);
      GameObjectProvider.Instance.QuitObject(toggelObject);
    }
  }

  public override void ButtonAct()
  {
    // Presses are ignored only while the game FSM is in the "vs" state and gameData.isVSPlay is
    // true at the same time.
    if (GameControl.Instance.fsm.ActiveStateName.Equals("vs") && DataClass.Instance.gameData.isVSPlay == true)
    {
      return;
    }

    var toggleObj = GameObjectProvider.Instance.GetObject(toggleObjectName);
    if (toggleObj != null)
    {
      if (toggleObj.activeSelf == true)
      {
        GameObjectProvider.Instance.QuitObject(toggleObj);
      }
      else
      {
        GameObjectProvider.Instance.StartupObject(toggleObj, arg);
      }
    }
    if (toggelObject != null)
    {
      if (toggelObject.activeSelf == true)
      {
        GameObjectProvider.Instance.QuitObject(toggelObject);
      }
      else
      {
        GameObjectProvider.Instance.StartupObject(toggelObject, arg);
      }
    }
  }
}
