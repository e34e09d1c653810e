/*
 * Each enable creates a new Standard-shader material and sets it as the renderer's shared
 * material.
 */
using UnityEngine;

public class ShaderAssign : MonoBehaviour {

	void OnEnable () {

		Material material=new Material(Shader.Find("Standard"));
		this.GetComponent<Renderer>().sharedMaterial=material;
	}

}
