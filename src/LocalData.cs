using UnityEngine;

/// <summary>
/// Per-language font settings, serialized so they can be set in the Inspector.
/// </summary>
[System.Serializable]
public class LocalData
{
    public string localCode;
    public Font font;
	//Font scale in the Inspector
	public float defaultFontScale;
	//Line spacing for multi-line labels
	public float defaultLineSpacing;
}
