using UnityEngine;

/// <summary>
/// Placed in each background scene: the points where the characters and the target are spawned,
/// and the field cameras. The field awakened last is the one callers reach.
/// </summary>
public class FieldSpec : MonoBehaviour
{
	public static FieldSpec Instance;

	public Transform charPoint;
	public Transform chat1stPoint;
	public Transform targetPoint;

	public GameObject[] fieldCam;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Turns on field camera camNum and turns off the others. -1 turns every field camera off, so
	/// the first-person character's own camera shows the shooting.
	/// </summary>
	public void ActiveFieldCam(int camNum)
	{
		for (int i = 0; i < fieldCam.Length; i++) {
			fieldCam[i].SetActive(i == camNum);
		}
	}
}
