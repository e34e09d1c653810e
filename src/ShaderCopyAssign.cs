/*
 * Switches the renderer's shared material to the Standard shader, which changes it for every
 * renderer using that material.
 */
using UnityEngine;

public class ShaderCopyAssign : MonoBehaviour {

	void OnEnable () {
		Renderer renderer=GetComponent<Renderer>();
		Material material=renderer.sharedMaterial;
		material.shader=Shader.Find("Standard");
	}
}
