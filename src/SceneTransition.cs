using UnityEngine;

public class SceneTransition : MonoBehaviour
{
	public static SceneTransition Instance;
	public GameObject activeObj;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Start runs only once, so the object begins hidden until TurnOn.
		TurnOff();
	}

	public void TurnOn()
	{
		activeObj.SetActive(true);
		this.gameObject.SetActive(true);
	}

	public void TurnOff()
	{
		activeObj.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
