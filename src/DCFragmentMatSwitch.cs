/*
 * Sets the material on every child of matAnchor, either to one replaceMat entry or back to the
 * material the first child had in Awake.
 */
using UnityEngine;


public class DCFragmentMatSwitch : MonoBehaviour {

	public Transform matAnchor;

	public Material[] replaceMat;

	Material defaultMat;

	void Awake () 
	{
		if(matAnchor == null)
			matAnchor = transform;
		
		foreach(Transform tr in matAnchor)
		{
			// Only the first child's material is recorded, and SetToDefaultMat gives it to every
			// child.
			defaultMat = tr.GetComponent<Renderer>().material;
			break;
		}
	}

	public void SetToDefaultMat () 
	{
		foreach(Transform tr in matAnchor)
		{
			tr.GetComponent<Renderer>().material = defaultMat;
		}
	}

	public void ReplaceMat(int index)
	{
		foreach(Transform tr in matAnchor)
		{
			// index must be a valid position in replaceMat.
			tr.GetComponent<Renderer>().material = replaceMat[index];
		}
	}

}
