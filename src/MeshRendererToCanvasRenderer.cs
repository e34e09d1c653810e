using UnityEngine;

/// <summary>
/// This allows you to place a MeshRenderer on a Canvas by transferring its mesh and materials to a
/// CanvasRenderer.
/// </summary>

[RequireComponent(typeof(CanvasRenderer))]
[ExecuteInEditMode]
public class MeshRendererToCanvasRenderer : MonoBehaviour
{
    /// <summary>
    /// Copies the mesh and materials every frame, in edit mode too; the object needs a MeshFilter
    /// and a MeshRenderer.
    /// </summary>
    void LateUpdate()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        MeshRenderer mr = GetComponent<MeshRenderer>();
        CanvasRenderer cr = GetComponent<CanvasRenderer>();

        Mesh mesh = mf.sharedMesh;
        cr.SetMesh(mesh);

        Material[] mats = mr.sharedMaterials;
        // Resize only when the material count has changed.
        if (cr.materialCount != mats.Length)
            cr.materialCount = mats.Length;

        for (int i = 0; i < mats.Length; ++i)
            cr.SetMaterial(mats[i], i);
    }

    void OnDisable()
    {
        CanvasRenderer cr = GetComponent<CanvasRenderer>();
        // Clear the canvas copy so nothing stays drawn while disabled.
        cr.SetMesh(null);
        cr.Clear();
    }
}
