/*
 * Sets up an orthographic camera that renders into a half-resolution RenderTexture, then
 * deactivates its own object; while the object is active, a coroutine renders the camera once per
 * frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class ParticleCamera : MonoBehaviour 
{
	private RenderTexture _renderTexture;
	
	void Awake()
	{
		if(!GetComponent<Camera>().orthographic)
		{
			Debug.LogError("The particle camera must be orthographic in order to work.");
		}
		
		// An orthographic size of half the screen height makes one world unit equal one screen
		// pixel; the division is integer division.
		GetComponent<Camera>().orthographicSize = Screen.height/2;

		
		_renderTexture = new RenderTexture(Screen.width/2, Screen.height/2, 16);
		GetComponent<Camera>().targetTexture = _renderTexture;
		
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		// Deactivating stops coroutines, so rendering starts again on each activation.
		StartCoroutine(RenderParticles());
	}
	
	IEnumerator RenderParticles()
	{
		while (true)
		{
			RenderTexture currentRT = RenderTexture.active;
			
			RenderTexture.active = GetComponent<Camera>().targetTexture;
			GetComponent<Camera>().Render();
			
			// Restores the previous active render target so that other rendering is not
			// redirected.
			RenderTexture.active = currentRT;
			
			yield return new WaitForEndOfFrame();
		}
	}
}
