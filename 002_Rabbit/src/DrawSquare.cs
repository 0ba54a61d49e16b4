/*
 * Builds a single quad mesh once at start, with corners at plus and minus width and height around
 * the local origin and UVs covering the full texture from (0,0) to (1,1). The arrays go to the
 * MeshDrower base through SetMesh, and then UpdateMesh is called.
 */
using UnityEngine;

public class DrawSquare : MeshDrower {
	public float width = 1, height = 1;

	// Use this for initialization
	void Start () {
		const int max = 4;
		var setVertices = new Vector3[max];
		var setUvs = new Vector2[max];
		var setIndeces = new int[]{ 0, 1, 2, 3 };

		// width and height act as half-extents, so the default of 1 gives a quad 2 by 2 units. The
		// corners run counter-clockwise from bottom-left, in the order that the four quad indices
		// use.
		setVertices[0] = Vector3.left * width + Vector3.down * height;
		setUvs[0] = new Vector2(0, 0);

		setVertices[1] = Vector3.right * width + Vector3.down * height;
		setUvs[1] = new Vector2(1, 0);

		setVertices[2] = Vector3.right * width + Vector3.up * height;
		setUvs[2] = new Vector2(1, 1);

		setVertices[3] = Vector3.left * width + Vector3.up * height;
		setUvs[3] = new Vector2(0, 1);

		topology = MeshTopology.Quads;
		SetMesh(setVertices, setUvs, setIndeces);
		UpdateMesh();
	}
}
