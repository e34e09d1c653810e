/*
 * Writes the application version as "Ver x" each time the label is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppVersionUI : MonoBehaviour
{
    public Text versionText;

    void OnEnable()
    {
        versionText.text = string.Format("Ver {0}", UnityEngine.Application.version);
    }
}
