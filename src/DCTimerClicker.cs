/*
 * Counts down from limitTime, showing whole seconds and a fill gauge, and presses activeButton by
 * invoking its onClick when time runs out. Real-time mode measures from realtimeSinceStartup, and
 * otherwise scaled deltaTime accumulates.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCTimerClicker : MonoBehaviour
{
	public Text timerText;
	public float limitTime;
	public Image gaugeImage;
	public Button activeButton;

	public bool isRealTime;

	float timer;
	float startRealTime;

	bool isStart;

	// Use this for initialization
	void OnEnable ()
	{
		timer = 0;
		startRealTime = Time.realtimeSinceStartup;

		isStart = true;
	}

	public void ResetTimer()
	{
		isStart = true;
		timer = 0;
		startRealTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( isStart )
		{
			if( isRealTime )
			{
				timer = Time.realtimeSinceStartup - startRealTime;
			}
			else
			{
				timer += Time.deltaTime;
			}
			// Ceil shows remaining seconds rounded up, so 2.3 left displays 3, and Max stops it
			// from going negative.
			timerText.text = Mathf.Ceil( Mathf.Max( limitTime - timer, 0 ) ).ToString();
			gaugeImage.fillAmount = (limitTime - timer)/limitTime;

			// Clearing isStart makes onClick fire once, and ResetTimer or re-enabling starts the
			// countdown again.
			if( timer > limitTime )
			{
				isStart = false;
				activeButton.onClick.Invoke();
			}
		}
	}
}
