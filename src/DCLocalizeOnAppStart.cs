using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localize label by the associated key string.
/// </summary>
public class DCLocalizeOnAppStart : MonoBehaviour
{
    /// <summary>
    /// Localization key.
    /// </summary>
    public string key;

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
            if (!string.IsNullOrEmpty(value))
            {
                UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
				TextMesh tm = GetComponent<TextMesh>();
                if (lbl != null) lbl.text = value;
				if (tm != null) tm.text = value;
			}
        }
    }

    /// <summary>
    /// If the localization key isn't specified, use the label's text as the key.
    /// </summary>

    void OnEnable()
    {
        // Sets the global Localization language to the app-start code on every enable, before
        // translating, which affects all other localized objects too.
        Localization.language = SettingData.GetLanCodeAtAppStart();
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
