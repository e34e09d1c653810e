/*
 * Opens the url string through Application.OpenURL when the button acts.
 */
using UnityEngine;

public class DCButtonToOpenURL : DCButtonToAction
{

  public string url;

  public string url_ios;
  public override void ButtonAct()
  {
    Application.OpenURL(url);
  }
}
