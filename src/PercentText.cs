/*
 * Writes a fraction as a percent into a Text each time Val is set. When lowTextSize is 0 it uses
 * the "p1" format; otherwise the tenths digit and the percent sign go inside a rich-text size tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PercentText : MonoBehaviour 
{
	public Text percentText;

	public int lowTextSize;
	public string prefix;

	float val;

	public float Val
	{
		get{
			return val;
		}
		set{
			val = value;
            UpdateUI(val);
		}
	}

	void UpdateUI(float val)
	{
		if(lowTextSize == 0)
		{
			percentText.text = (string.IsNullOrEmpty(prefix) ? string.Empty : prefix) + val.ToString("p1");
		}else{
			float preVal = val * 100f;
				
			int intVal = 0;

			if(val >= 0)
			{
				intVal = Mathf.FloorToInt(preVal);
			}
			else
			{
				// Negative values are truncated toward zero: -0.123 gives -12.3, whose floor is
				// -13, so intVal becomes -12 and the tenths digit is 3.
				intVal = (Mathf.FloorToInt(preVal) < preVal) ? (Mathf.FloorToInt(preVal) + 1) : Mathf.FloorToInt(preVal);
			}

			int lowVal = Mathf.RoundToInt(Mathf.Abs(preVal-intVal)*10f);
			// A tenths digit that rounds up to 10 carries into the whole part, so 0.4996 shows as "50%".
			if(lowVal == 10)
			{
				intVal += (val >= 0) ? 1 : -1;
				lowVal = 0;
			}
				
			// A zero tenths digit is left out, so 0.25 shows as "25" followed by the sized "%".
			if(lowVal > 0)
			{
				percentText.text = (string.IsNullOrEmpty(prefix) ? string.Empty : prefix) + string.Format("{0}.<size={1}>{2}%</size>", intVal, lowTextSize, lowVal);
			}else{
				percentText.text = (string.IsNullOrEmpty(prefix) ? string.Empty : prefix) + string.Format("{0}<size={1}>%</size>", intVal, lowTextSize);
			}
		}
	}
}
