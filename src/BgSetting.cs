/*
 * Sets the assigned material as the scene skybox whenever the component is enabled, in the editor
 * as well as at runtime.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BgSetting : MonoBehaviour
{
    public Material skyMap;

    void OnEnable()
    {
        UpdateLightMap();
    }

    void UpdateLightMap()
    {
        RenderSettings.skybox = skyMap;
    }
}
