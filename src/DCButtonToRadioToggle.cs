/*
 * Flips one target, found by name through GameObjectProvider, given directly, or both, and
 * whenever a target is started it quits every listed sibling, so opening one member of the group
 * closes the others. OnEnable and OnDisable can also start or quit the targets along with this
 * component's own enable state.
 */
using UnityEngine;

public class DCButtonToRadioToggle : DCButtonToAction
{

  public string toggleObjectName;

  public GameObject toggelObject;

  public string[] siblingToggleObjName;

  public GameObject[] siblingToggleObj;

  public string arg;

  public bool enableTogether;

  public bool disableTogether;

  public bool startAndDisable;


  /// <summary>
  /// enableTogether wins when both flags are set: the targets are started with arg; startAndDisable
  /// alone quits them instead.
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

  /// <summary>
  /// The looked-up target and the assigned one are handled on their own, each flipped by its own
  /// activeSelf, and DisableSibling runs once for each target that gets started, so it can run
  /// twice in one press.
  /// </summary>
  public override void ButtonAct()
  {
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

        DisableSibling();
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

        DisableSibling();
      }
    }
  }

  /// <summary>
  /// Both sibling arrays must be non-null (empty is fine), since foreach over a null array throws.
  /// </summary>
  void DisableSibling()
  {
    foreach (var item in siblingToggleObjName)
    {
      GameObjectProvider.Instance.QuitObject(item);
    }
    foreach (var item in siblingToggleObj)
    {
      GameObjectProvider.Instance.QuitObject(item);
    }
  }
}
