using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localize label by the associated key string.
/// </summary>
public class DCLocalizeFormatInverse : MonoBehaviour
{
    /// <summary>
    /// Localization key.
    /// </summary>
    public string key;

    /// <summary>
    /// Value inserted into the translated text, which here acts as the format template.
    /// </summary>
    public string argString;

    /// <summary>
    /// Set in Start so OnEnable skips the first enable, which Start already covers, and only
    /// re-localizes on later enables.
    /// </summary>
    bool mStarted = false;
    
    /// <summary>
    /// 강제로 출력을 해준다.
    /// </summary>
    public string value
    {
        set
        {
            // Null or empty input leaves the current label text untouched.
            if (string.IsNullOrEmpty(value))
                return;

            UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
            TextMesh tm = GetComponent<TextMesh>();
            if (lbl != null)
            {
                if (!string.IsNullOrEmpty(argString))
                {
                    // The template is the translation, so a translation with an unmatched brace or
                    // slot index above {0} makes string.Format throw.
                    lbl.text = string.Format(value, argString);
                }
                else
                {
                    lbl.text = value;
                }
            }
            if (tm != null)
            {
                if (!string.IsNullOrEmpty(argString))
                {
                    tm.text = string.Format(value, argString);
                }
                else
                {
                    tm.text = value;
                }
            }

        }
    }

    /// <summary>
    /// If the localization key isn't specified, use the label's text as the key.
    /// </summary>

    void OnEnable ()
    {
        if (mStarted)
            OnLocalize();
    }

    /// <summary>
    /// Localize the widget on start.
    /// </summary>

    void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    /// <summary>
    /// This function is called by the Localization manager via a broadcast SendMessage.
    /// </summary>

    void OnLocalize()
    {
        // The key falls back to the label's own text; a TextMesh wins when both components exist.
        // The key is then kept, so later calls reuse it.
        if (string.IsNullOrEmpty(key))
        {
            UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
            if (lbl != null)
                key = lbl.text;

            TextMesh tm = GetComponent<TextMesh>();
            if (tm != null)
                key = tm.text;
        }
        if (!string.IsNullOrEmpty(key))
        {

            // Whatever Localization.Get returns is shown; an empty result is ignored by the
            // setter.
            this.value = Localization.Get(key);

        }
    }
}
