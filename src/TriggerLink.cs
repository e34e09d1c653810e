using UnityEngine;

public class TriggerLink : MonoBehaviour
{
    public GameObject targetControl;

    public void TargetHit()
    {
       // Acts as a click on targetControl; SendMessage logs an error if nothing there has
       // OnMouseDown.
       targetControl.SendMessage("OnMouseDown");
    }
}
