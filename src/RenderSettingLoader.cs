using UnityEngine;

/// <summary>
/// Placed in an additively loaded background scene; the loader calls UpdateRenderSetting once the
/// scene is in, so the background's skybox replaces the one of the scene below.
/// </summary>
public class RenderSettingLoader : MonoBehaviour
{
    public Material skyMap;

    public void UpdateRenderSetting()
    {
        RenderSettings.skybox = skyMap;
    }
}
