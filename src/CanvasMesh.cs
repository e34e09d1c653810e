/*
 * Draws a mesh on a UI CanvasRenderer from vertex, UV and triangle arrays that can be edited in
 * the Inspector. It rebuilds the mesh every frame so changes show immediately.
 */
using UnityEngine;

public class CanvasMesh : MonoBehaviour {

	public CanvasRenderer CanvasRenderer;
	public Material Material;

	private Mesh mesh;

	// Visual changes in the Editor:
	public Vector3[] newVertices;
	public Vector2[] newUV;
	public int[] newTriangles;

	void Start () {
		// Start must run before Update, because Update uses this mesh.
		mesh = new Mesh();
		CanvasRenderer.SetMaterial(Material, null);
	}

	void Update() {

		// Clearing first drops the old triangles, so a shorter vertex array does not conflict with
		// indices left from the previous frame.
		mesh.Clear();
		// Vertices are assigned before triangles, since triangle indices must refer to existing
		// vertices; newUV needs one entry per vertex.
		mesh.vertices = newVertices;
		mesh.uv = newUV;
		mesh.triangles = newTriangles;

		CanvasRenderer.SetMesh(mesh);
	}
}
