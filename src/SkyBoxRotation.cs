/*
 * Rotates the current skybox material each frame by the curve's value at the number of seconds
 * since enable.
 */
using UnityEngine;

public class SkyBoxRotation : MonoBehaviour
{
	public AnimationCurve rotCurve;
    private Material skyboxMat;
    private float startTime;

    void OnEnable()
    {
        // The material is cached at enable, so a skybox assigned later is not rotated.
        skyboxMat = RenderSettings.skybox;
        startTime = Time.time;
    }

    void Update()
    {
        skyboxMat.SetFloat("_Rotation", rotCurve.Evaluate(Time.time - startTime));
    }
}
