/*
 * Flies one clay. Start registers it in currentTargetObj[id]. Each frame it moves forward and
 * upward under growing simulated gravity, scaled by the slow item option, season and slow boost.
 * Once below y 0 it clears its slot, may send "CLAY_TIME_OVER" to SubGameControl's FSM, and
 * destroys itself. InitClay sets id and upSpeed and must run before Start.
 */
using UnityEngine;

public class TargetClayMove : MonoBehaviour {

	public int id;
	public float speed;
	private float levSpeed;
	public float upSpeed;
	private float gravity;
	private Transform tf;
	private float itemSpeed;
	private float boostSpeed;

	public Transform breakPtc;

	// Use this for initialization
	void Start () {
		tf = GetComponent<Transform> ();
		DataClass.Instance.gameData.currentTargetObj [id] = gameObject;

		speed = Random.Range (15f, 20f);
		// A slowScale option of 0.1 gives 0.9.
		itemSpeed = 1 - DataClass.Instance.userData.GetEquippedItemOptionOf (ItemOption.OptionType.slowScale);

		levSpeed = GetLevelSpeed ();

		gravity = 0;

		int boostLevel = DataClass.Instance.gameData.GetBoostLevel("slow");

		boostSpeed = 1f;
		if (boostLevel > 0) {
			var boostData = BoostStatic.dict ["slow"];
			// A slow boostValue of 20 gives 0.8. Max keeps the index at 0 or above.
			boostSpeed = (100 - boostData.boostValue [(Mathf.Max(0, boostLevel-1))]) * 0.01f;
		}

		boostLevel = DataClass.Instance.gameData.GetBoostLevel("zoom");

		if (boostLevel > 0) {
			var boostData = BoostStatic.dict ["zoom"];
			// A zoom boostValue of 20 enlarges the anchor to 1.2.
			float size = (100 + boostData.boostValue [(Mathf.Max(0, boostLevel-1))]) * 0.01f;

			transform.Find("anchor").localScale = Vector3.one * size;
		} else {
			transform.Find("anchor").localScale = Vector3.one;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		// Local-space moves. The same combined factor scales forward speed, lift and gravity, so
		// slowing stretches the whole arc in time.
		tf.Translate (Vector3.forward * speed * Time.deltaTime * itemSpeed * levSpeed * boostSpeed);
		tf.Translate (Vector3.up * (upSpeed + GravityCalc ()) * Time.deltaTime * itemSpeed * levSpeed * boostSpeed);

		if (tf.position.y < 0) {
			DataClass.Instance.gameData.currentTargetObj [id] = null;
			// In "clayShooting2" the event waits until both slots are empty. Otherwise each clay
			// that lands sends it.
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("clayShooting2")) {
				if (DataClass.Instance.gameData.currentTargetObj [0] == null &&
					DataClass.Instance.gameData.currentTargetObj [1] == null) {
					SubGameControl.Instance.fsm.SendEvent ("CLAY_TIME_OVER");
				}
			} else {
				SubGameControl.Instance.fsm.SendEvent ("CLAY_TIME_OVER");	
			}

			Destroy (gameObject);
		}
	}

	public void InitClay (int id, float upSpeed) {
		this.id = id;
		this.upSpeed = upSpeed;
	}

	private float GravityCalc ()
	{
		// Gravity builds up as negative velocity, so vertical speed is upSpeed plus the
		// accumulated value.
		gravity -= 9.8f * Time.deltaTime * itemSpeed * levSpeed * boostSpeed;
		return gravity;	
	}

	public void HitTarget ()
	{
		// A hit frees the slot and leaves without sending the time-over event.
		DataClass.Instance.gameData.currentTargetObj [id] = null;
		Instantiate (breakPtc, transform.position, transform.rotation);
		Destroy (gameObject);
	}

	public void OnMouseDown()
	{
		HitTarget ();
	}

	private float GetLevelSpeed ()
	{
		// Seasons 0–2 slow the clay to 0.85, 0.9 and 0.95. Later seasons run at full speed.
		switch (DataClass.Instance.gameData.selectedSeason) {
		case 0:
			return 0.85f;
		case 1:
			return 0.9f;
		case 2:
			return 0.95f;
		default:
			return 1f;
		}
	}
}
