using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score that floats up after a shot; the prefab's own animation moves it and takes it away.
/// </summary>
public class PointPopUI : MonoBehaviour
{
	public Text pointText;

	public void Init(int point)
	{
		pointText.text = point.ToString();
	}

	/// <summary>
	/// Shows the score to one decimal, the decimal digit at decimalSize, e.g. 10.4 with 150 gives
	/// "10.<size=150>4</size>".
	/// </summary>
	public void Init(float score, int decimalSize)
	{
		// Rounded to tenths first, as ToString("0.0") would, so 10.4f does not come out as 10.3.
		int tenths = Mathf.RoundToInt(score * 10f);
		pointText.text = string.Format("{0}.<size={2}>{1}</size>", tenths / 10, tenths % 10, decimalSize);
	}
}
