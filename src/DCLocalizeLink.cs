/*
 * Joins the localized texts of several keys, with linkString between them, and writes the result
 * to a UI Text and/or TextMesh on the same object. It runs in Start, on later enables, and
 * whenever OnLocalize is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCLocalizeLink : MonoBehaviour
{
    public string[] key;

    [TextArea]
    public string linkString;

    /// <summary>
    /// Holds OnEnable back until Start has run, so the first enable does not localize twice.
    /// </summary>
    bool mStarted = false;

    void OnEnable()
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

    void OnLocalize()
    {
        if (key == null || key.Length <= 0)
            return;
        string totalString = string.Empty;
        for (int i = 0; i < key.Length; i++)
        {
            totalString += Localization.Get(key[i]);
            // Example: keys A, B and C with linkString " / " give "a / b / c", with no trailing
            // separator.
            if (i < key.Length - 1)
            {
                totalString += linkString;
            }

        }
        UnityEngine.UI.Text lbl = GetComponent<UnityEngine.UI.Text>();
		TextMesh tm = GetComponent<TextMesh>();
        if (lbl != null)
            lbl.text = totalString;
		if (tm != null)
			tm.text = totalString;
	}
}
