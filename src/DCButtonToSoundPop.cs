/*
 * Plays a named sound when the button acts, and also exposes menu click handlers that forward to
 * the UnityCallSDK singleton. The first three handlers navigate, store a mode number (1, 2 or 3)
 * in Number, then call a play method, in that order; the last three only navigate.
 */
using UnityEngine;

public class DCButtonToSoundPop : DCButtonToAction
{
  public string soundName;

  public override void ButtonAct()
  {
    DCUtility.soundPopAtOrigin(soundName, false);
  }

  /// <summary>
  ///  Menu Buttons
  /// </summary>
  public void ClickMuskets()
  {
    UnityCallSDK.Instance.GoToMuskets();
    UnityCallSDK.Instance.Number = 1;
    UnityCallSDK.Instance.PlayGame_MusketsMax_1();
  }

  public void ClickHandguns()
  {
    UnityCallSDK.Instance.GoToHandguns();
    UnityCallSDK.Instance.Number = 2;
    UnityCallSDK.Instance.PlayGame_HandgunsMax_1();
  }

  public void ClickDarts()
  {
    UnityCallSDK.Instance.GoToDarts();
    UnityCallSDK.Instance.Number = 3;
    UnityCallSDK.Instance.PlayGame_FrisbeeMax_1();
  }

  public void ClickPlayGameMuskets()
  {
    UnityCallSDK.Instance.GoToPlayGameMuskets();
  }

  public void ClickPlayGameHandguns()
  {
    UnityCallSDK.Instance.GoToPlayGameHandguns();
  }

  public void ClickPlayGameDarts()
  {
    UnityCallSDK.Instance.GoToPlayGameDarts();
  }
}
