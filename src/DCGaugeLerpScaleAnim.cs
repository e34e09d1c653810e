/*
 * Eases the Image's localScale toward val on the axes chosen by x, y and z, and keeps the other
 * axes at 1. currentVal holds the shown value. The first Val set after enabling jumps there; later
 * sets animate and restart effectObject.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCGaugeLerpScaleAnim : MonoBehaviour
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
					effectObject.SetActive(true);
				}
			}
			else
			{
				// Example: only x set and val 0.4 gives scale (0.4, 1, 1).
				gaugeImage.transform.localScale = new Vector3(x == false ? 1 : val, y == false ? 1 : val, z == false ? 1 : val);
				currentVal = val;
				isStarted = true;
			}
		}
	}
	
	public GameObject effectObject;
	public bool x, y, z;
	public Image gaugeImage;

	public float speed = 0.5f;

	float currentVal = 0;
	bool isStarted = false;

	public float FillAmount
	{
		get
		{
			if(gaugeImage != null)
			{
				// Returns the target val, not the scale shown at this moment.
				return val;
			}
			
			return 0;
		}
		set
		{
			if(gaugeImage != null)
			{
				// Sets the scale without changing currentVal or val. Update skips when the two are
				// equal, so this scale stays until val changes.
				gaugeImage.transform.localScale = new Vector3(x == false ? 1 : value, y == false ? 1 : value, z == false ? 1 : value);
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
		isStarted = false;
	}

	void Update()
	{
		if(currentVal != val)
		{
			if(Mathf.Abs(currentVal - val) < 0.01f)
			{
				currentVal = val;
				gaugeImage.transform.localScale = new Vector3(x == false ? 1 : currentVal, y == false ? 1 : currentVal, z == false ? 1 : currentVal);
			}
			else
			{
				// t = smoothDeltaTime*speed, so at speed 0.5 and 60 fps each frame closes about
				// 0.8% of the gap.
				currentVal = Mathf.Lerp(currentVal, val, Time.smoothDeltaTime * speed);
				gaugeImage.transform.localScale = new Vector3(x == false ? 1 : currentVal, y == false ? 1 : currentVal, z == false ? 1 : currentVal);
			}
		}
	}
}
