/*
 * Sets the MeshFilter's mesh for the current Localization language. It uses the Awake mesh for
 * defaultLanCode, otherwise the first matching lanMesh entry. It falls back to the Awake mesh when
 * no entry matches or the entry's mesh is null. It runs on enable and whenever OnLocalize is
 * invoked.
 */
using UnityEngine;

public class DCMeshReplace : MonoBehaviour
{
    [System.Serializable]
    public struct LangMeshPair
    {
        public string lanCode;
        public Mesh mesh;
    }
    
    public LangMeshPair[] lanMesh;

    private Mesh defaultMesh;
    public string defaultLanCode = "english";

    private MeshFilter lbl;

    void Awake()
    {
        lbl = gameObject.GetComponent<MeshFilter>();
        if (lbl != null)
        {
            // Captured once, so the fallback is the mesh present at Awake, even after
            // replacements.
            defaultMesh = lbl.mesh;
        }
        
    }
    void OnEnable()
    {
        OnLocalize();

    }

    void OnLocalize()
    {
        if (lbl == null)
        {
            return;
        }
        if (Localization.language == defaultLanCode)
        {
            this.gameObject.GetComponent<MeshFilter>().mesh = defaultMesh;
            return;
        }
        Mesh langMesh = null;
        // The first match wins when a language code appears more than once.
        for (int i = 0; i < lanMesh.Length; i++)
        {
            if (lanMesh[i].lanCode == Localization.language)
            {
                langMesh = lanMesh[i].mesh;
                break;
            }
        }
        this.gameObject.GetComponent<MeshFilter>().mesh = langMesh != null ? langMesh : defaultMesh;
    }
}
