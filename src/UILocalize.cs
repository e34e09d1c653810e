using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Simple script that can be placed on objects to localize them.
/// To use, simply set the 'key' to the desired value.
/// </summary>

[AddComponentMenu("NGUI/UI/Localize")]
[ExecuteInEditMode]
public class UILocalize : MonoBehaviour
{
    public string key;

    bool mStarted = false;

    /// <summary>
    /// The value to be localized. Set this value if you want to localize something other than the
    /// attached label. Useful if you have a sprite, or other non-label object that you want localized,
    /// but still want to use this component and its 'key'.
    /// </summary>

    public string value
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
                if (lbl != null) lbl.text = value;

                // If this is not a label, set the sprite's localization value.
                TextMesh sp = GetComponent<TextMesh>();
                if (sp != null) sp.text = value;
            }
        }
    }

    /// <summary>
    /// Localize the widget on enable, but only if it has been started already.
    /// </summary>

    void OnEnable() { if (mStarted) OnLocalize(); }

    /// <summary>
    /// Localize the widget on start.
    /// </summary>

    void Start()
    {
        mStarted = true;
        OnLocalize();
    }


    void OnLocalize()
    {
        if (string.IsNullOrEmpty(key))
        {
            UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
            if (lbl != null) key = lbl.text;

            TextMesh sp = GetComponent<TextMesh>();
            if (sp != null) key = sp.text;
        }

        if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
    }
}
