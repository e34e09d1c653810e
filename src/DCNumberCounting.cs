/*
 * Shows a long value in a UI Text and animates changes by counting from the old number toward the
 * new one. After each enable, the first assignment to Val is shown at once. Later assignments of a
 * different value start a DCAnimation count, which calls DisplayNumber for each step and
 * FinalDisplayNum at the end, and restart the effect object. Numbers above a nonzero shortingLimit
 * are shown through DCUtility.intToSimple, with an optional format of their own.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCNumberCounting : MonoBehaviour
{
    public int step = 20;
    public float animTime = 0.5f;
    /// <summary>
    /// Backing value for Val and ImmediatlyVal. Assigning it directly displays nothing.
    /// </summary>
    public long val;
    public string formatString;
	public string shortingFormayString;
   
    public GameObject effectObject;
    public GameObject endEffectbject;
    public UnityEngine.UI.Text effectLable;
    public UnityEngine.UI.Text numLabel;

    /// <summary>
    /// Zero turns shortening off. Otherwise, values strictly greater than this use the shortened
    /// form.
    /// </summary>
    public int shortingLimit;

    bool isStarted = false;

    /// <summary>
    /// Last value shown or counted to. New values are compared with it, and a count starts from it.
    /// </summary>
    long oldNum;

    public long Val
    {
        get
        {
            return val;
        }

        set
        {
            val = value;
            // Example: after an enable, setting 100 shows 100 at once. Setting 100 again changes
            // nothing, and then setting 150 counts from 101 up to 150.
            if (!isStarted)
            {
                DisplayNumber(val);
                isStarted = true;
            }
            else
            {
                if (val == oldNum) return;
                StartNumAnim(val);
                if (effectObject != null)
                {
                    // Deactivating before activating forces a fresh activation, even if the effect
                    // object was already active.
                    effectObject.SetActive(false);
                    effectObject.SetActive(true);
                }
            }
            oldNum = val;
        }
    }

    public long ImmediatlyVal
    {
        get
        {
            return val;
        }

        set
        {
            // Any count on this object is stopped before the value is written directly.
            DCAnimation.Stop(this.gameObject);
            val = value;
            DisplayNumber(val);
            isStarted = true;
            oldNum = val;
        }
    }

    public string Text
    {
        get
        {
            if (numLabel != null)
            {
                return numLabel.text;
            }
            return null;
        }
        set
        {
            if (numLabel != null)
            {
                numLabel.text = value;
            }
        }
    }

    void Awake()
    {
        if (numLabel == null)
        {
            numLabel = GetComponent<UnityEngine.UI.Text>();
        }
    }

    void OnEnable()
    {
        // Stopping counts and hiding every effect object here means a re-enabled counter starts
        // without leftover animation or effects.
        DCAnimation.Stop(this.gameObject);

        if (effectObject != null)
        {
            effectObject.SetActive(false);
        }
        if (effectLable != null)
            effectLable.gameObject.SetActive(false);
        if (endEffectbject != null)
            endEffectbject.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Clearing this makes the next Val assignment display directly instead of counting.
        isStarted = false;
    }
   
    /// <summary>
    /// Used for each counting step and for direct display. Each call also re-activates effectLable
    /// with the same text. Example: formatString "x{0}" with shortingLimit 0 and num 12345 writes
    /// "x12345" to both labels.
    /// </summary>
    void DisplayNumber(long num)
    {
        if (numLabel == null)
        {
            numLabel = GetComponent<UnityEngine.UI.Text>();
            if (numLabel == null) return;
        }

        if (string.IsNullOrEmpty(formatString))
        {
            // Without formatString, values above the limit use intToSimple's text and all others
            // use plain ToString.
            if (num > shortingLimit && shortingLimit != 0)
            {
                numLabel.text = DCUtility.intToSimple(num, true).ToString();
            }
            else
            {
                numLabel.text = num.ToString();
            }
        }
        else
        {
            if (num > shortingLimit && shortingLimit != 0)
            {
				// With a formatString but no shortingFormayString, shortened values are shown
				// unformatted.
				if(string.IsNullOrEmpty(shortingFormayString))
				{
					numLabel.text = DCUtility.intToSimple(num, true).ToString();
				}
				else
				{
					numLabel.text = string.Format(shortingFormayString, DCUtility.intToSimple(num, true));
				}
            }
            else
            {
                numLabel.text = string.Format(formatString, num);
            }
        }


        if (effectLable != null)
        {
            effectLable.gameObject.SetActive(false);
            effectLable.gameObject.SetActive(true);

            if (string.IsNullOrEmpty(formatString))
            {
                if (num > shortingLimit && shortingLimit != 0)
                {
                    effectLable.text = DCUtility.intToSimple(num, true).ToString();
                }
                else
                {
                    effectLable.text = num.ToString();
                }
            }
            else
            {
                if (num > shortingLimit && shortingLimit != 0)
                {
					if(string.IsNullOrEmpty(shortingFormayString))
					{
						effectLable.text = DCUtility.intToSimple(num, true).ToString();
					}
					else
					{
						effectLable.text = string.Format(shortingFormayString, DCUtility.intToSimple(num, true));
					}
                }
                else
                {
                    effectLable.text = string.Format(formatString, num);
                }
            }
        }
    }

    /// <summary>
    /// Final step of a count. It writes the target value to numLabel only, leaving effectLable as
    /// the last step set it, then activates endEffectbject.
    /// </summary>
    void FinalDisplayNum(long num)
    {
        
        if (numLabel == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(formatString))
        {
            if (num > shortingLimit && shortingLimit != 0)
            {
                numLabel.text = DCUtility.intToSimple(num, true).ToString();
            }
            else
            {
                numLabel.text = num.ToString();
            }
        }
        else
        {
            if (num > shortingLimit && shortingLimit != 0)
            {
				if(string.IsNullOrEmpty(shortingFormayString))
				{
					numLabel.text = DCUtility.intToSimple(num, true).ToString();
					}
				else
				{
					numLabel.text = string.Format(shortingFormayString, DCUtility.intToSimple(num, true));
				}
            }
            else
            {
                numLabel.text = string.Format(formatString, num);
            }
        }

        if (endEffectbject != null)
            endEffectbject.gameObject.SetActive(true);
    }

    void StartNumAnim(long num)
    {
        DCAnimation.Stop(this.gameObject);
        
        // The count begins one past oldNum toward the target, so the old value is not shown again.
        // Example: oldNum 10 and num 15 start at 11; oldNum 15 and num 10 start at 14.
        long countStart = oldNum > num ? oldNum-1: oldNum+1;
        // The lambda captures this call's num, so the final display uses it even if val changes
        // later.
        DCAnimation.AddCountAnim(this.gameObject, countStart, num, step, animTime, false,DisplayNumber, ()=> { FinalDisplayNum(num); },true,true);
    }
}
