using UnityEngine;

/// <summary>
/// The tip shows only while the button is held; enabling or disabling hides it so it does not carry
/// over.
/// </summary>
public class ToolTipUI : MonoBehaviour
{
    public GameObject tipAnchor;

    void OnEnable()
    {
        tipAnchor.SetActive(false);
    }

    void OnDisable()
    {
        tipAnchor.SetActive(false);
    }

    public void ButtonAct_Press()
    {
        tipAnchor.SetActive(true);
    }

    public void ButtonAct_Release()
    {
        tipAnchor.SetActive(false);
    }
}
