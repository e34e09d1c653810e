using System.Collections;
using UnityEngine;

public class ScopeAimTime : MonoBehaviour
{
	public CircleGauge gauge;
	public GameObject targetTrackingObj;
	public Transform fullGaugePin;
	public CircleGauge fullGaugeBack;
	public DCTabSelect infoTab;

	private float gaugeTime;
	private float gaugeFullTime;
	private bool isAim;

	private void OnEnable ()
	{
		if (targetTrackingObj) {
			targetTrackingObj.SetActive (isAim);
		}
		infoTab.TabSelect (0);
	}

	private void Update ()
	{
		if (!this.isAim)
			return;
		this.gaugeTime -= Time.deltaTime;
		// TimeOver fires the shot and clears isAim, so it runs only once per aim.
		if (this.gaugeTime <= 0f)
			this.TimeOver ();
		float leftRatio = this.gaugeTime / this.gaugeFullTime;
		// Each 5 seconds left fill a quarter circle. With 6.5 s left the fill is 0.325, and it
		// falls to 0.
		this.gauge.fillAmt = leftRatio * (this.gaugeFullTime / 5f) * 0.25f;
		this.gauge.colorAmt = 1f - leftRatio;
	}

	public void StartAim ()
	{
		this.infoTab.TabSelect (0);
		float time = 1f;
		// Air pistol reads TimeScale2 instead of TimeScale.
		time = (GunControl.Instance.gameStyle != DCGameStyle.AirPistol)
			? time + DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.TimeScale)
			: time + DataClass.Instance.userData.GetEquippedItemOptionOf (ItemOption.OptionType.TimeScale2);

		int lvTime 	= DataClass.Instance.gameData.GetBoostLevel ("slow");
		float sumTime = 1;
		if (lvTime > 0) {
			var boost = BoostStatic.dict ["slow"];
			// boostValue is a percentage, and level 1 uses element 0. A value of 30 gives 1.3.
			sumTime = (100 + boost.boostValue [Mathf.Max (0, lvTime - 1)]) * 0.01f;
		}

		// Example: time 1.2 and sumTime 1.3 give 7.8 seconds.
		this.gaugeTime = 5f * time * sumTime;
		this.gaugeFullTime = this.gaugeTime;
		this.gauge.fillAmt = this.gaugeFullTime / 5f * 0.25f;
		if (this.fullGaugeBack != null)
			this.fullGaugeBack.fillAmt = this.gauge.fillAmt;
		// The pin turns -90 degrees per 5 seconds, matching the quarter-circle fill.
		this.fullGaugePin.localEulerAngles = new Vector3 (0.0f, 0.0f, this.gaugeFullTime / 5f * -90f);
		this.isAim = true;
		this.StartCoroutine (this.DelayOnTarget ());
	}

	public void StopAim ()
	{
		this.StopAllCoroutines ();
		this.isAim = false;
		if (targetTrackingObj) {
			targetTrackingObj.SetActive (isAim);
		}
	}

	public void TimeOver ()
	{
		this.infoTab.TabSelect (1);
		this.StopAllCoroutines ();
		this.gaugeTime = 0.0f;
		this.isAim = false;
		if (targetTrackingObj) {
			targetTrackingObj.SetActive (isAim);
		}
		SubGameControl.Instance.GameFire ();
	}

	/// <summary>
	/// The tracking object appears only after one second of aiming. StopAim and TimeOver cancel
	/// this wait.
	/// </summary>
	private IEnumerator DelayOnTarget ()
	{
		yield return new WaitForSeconds (1f);

		if (this.targetTrackingObj) {
			this.targetTrackingObj.SetActive (this.isAim);
		}
	}
}
