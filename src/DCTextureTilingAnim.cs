/*
 * Scrolls the renderer's main texture offset by speed per second, wrapping each axis with % 1 so
 * the values stay between -1 and 1.
 */
using UnityEngine;

public class DCTextureTilingAnim : MonoBehaviour
{

	public Renderer render;

	public Vector2 speed;

	private Vector2 currentOffset;

	void OnEnable ()
	{
		currentOffset = Vector2.zero;
	}

	void Update ()
	{
		currentOffset += speed * Time.smoothDeltaTime;
		currentOffset = new Vector2( currentOffset.x%1, currentOffset.y%1 );

		render.material.SetTextureOffset("_MainTex",currentOffset);
	}
}
