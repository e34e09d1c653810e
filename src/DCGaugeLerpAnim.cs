/*
 * Eases an Image's fillAmount toward val each frame. The first Val set after enabling jumps the
 * fill there at once. Each later set only moves the target and restarts effectObject.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCGaugeLerpAnim : MonoBehaviour
{
	public float val;
	public float Val
	{
		get
		{
			return val;
		}
		set
		{
			val = value;

			if(isStarted)
			{
				if(effectObject != null)
				{
					effectObject.SetActive(false);
					// Turning the object off and on again starts its enable cycle over.
					effectObject.SetActive(true);
				}
			}
			else
			{
				gaugeImage.fillAmount = val;
				isStarted = true;
			}
		}
	}
	
	public GameObject effectObject;
	public Image gaugeImage;

	public float speed = 0.5f;

	bool isStarted = false;

	public float FillAmount
	{
		get
		{
			if(gaugeImage != null)
			{
				return gaugeImage.fillAmount;
			}

			return 0;
		}
		set
		{
			if(gaugeImage != null)
			{
				gaugeImage.fillAmount = value;
			}
		}
	}

	void Awake()
	{
		if(gaugeImage == null)
			gaugeImage = GetComponent<Image>();
	}

	void OnEnable()
	{
		if(effectObject != null)
			effectObject.SetActive(false);
	}
	
	void OnDisable()
	{
		// Resetting this makes the next Val set after re-enabling jump rather than animate.
		isStarted = false;
	}

	void Update()
	{
		// Lerp only gets close without ever arriving, so it snaps once within 0.01. Example: fill
		// 0.2, val 1, speed 0.5, delta 0.02 gives t 0.01 and fill 0.208.
		if(Mathf.Abs(gaugeImage.fillAmount - val) < 0.01f)
		{
			gaugeImage.fillAmount = val;
		}
		else
		{
			gaugeImage.fillAmount = Mathf.Lerp(gaugeImage.fillAmount, val, Time.smoothDeltaTime * speed);
		}
	}
}
