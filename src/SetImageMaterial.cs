/*
 * Assigns the given material to every Image in images in one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetImageMaterial : MonoBehaviour
{
	public Image[] images;

	public void SetRenderMat(Material mat)
	{
		for (int i = 0; i < images.Length; i++)
		{
			images[i].material = mat;
		}
	}
}
