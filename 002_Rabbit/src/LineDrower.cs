/*
 * Turns a polyline, given as positions with one width per point, into a ribbon of quads that is
 * rebuilt on every Update. Each point adds four vertices along the world X axis: outer left edge,
 * inner left, inner right and outer right. Consecutive points are joined by three quads: left edge
 * band, core and right edge band. The buffers are reallocated only when the number of positions
 * changes. The mesh is pushed only when the positions and width arrays have the same length.
 * ResetLines clears all of it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineDrower : MeshDrower {
	public Material lineMaterial = null;
	public float widthRate = 0.1f;
	public Vector3[] positions = null;
	public float[] width = null;
	private Vector3[] prePositions = null;
	private float invPositionLength = 1.0f;
	private int prePositionLength = 0;
	public float edgeWidthRate = 0.1f;
	public float uvWidh = 0.1f;

	private Vector3[] _setVertices = null;
	private Vector2[] _setUvs = null;
	private int[] _setIndices = null;

	protected override void Awake()
	{
		base.Awake();
		topology = MeshTopology.Quads;
		SetMaterial(lineMaterial);
	}

	protected override void Update () {
		// A change in the point count is the only thing that reallocates the vertex, UV and index
		// buffers. For the same count, they are reused and overwritten every frame.
		if(prePositionLength != positions.Length) {
			ReMakeMeshArrays();
			prePositionLength = positions.Length;
		}

		// When the lengths differ, no new mesh data is set, so the previous mesh stays in place
		// until they match again.
		if(positions.Length == width.Length) {
			UpdateLineMesh();
			SetMesh(_setVertices, _setUvs, _setIndices);
		}

		base.Update();
	}

	void ReMakeMeshArrays() {
		_setVertices = new Vector3[positions.Length * 4];
		_setUvs = new Vector2[positions.Length * 4];
		if(positions.Length > 1) {
			// There are three quads of four indices for each gap between points. For example, 3
			// points give 2 gaps and 24 indices.
			_setIndices = new int[(positions.Length - 1) * 3 * 4];
		}
		else {
			_setIndices = new int[0];
		}
		if(positions.Length > 1) {
			// This is the V step along the line, so V runs from 0 at the first point to 1 at the
			// last. For example, 5 points give a step of 0.25.
			invPositionLength = 1.0f / (positions.Length - 1);
		}
		else {
			invPositionLength = 0.0f;
		}

		prePositions = new Vector3[positions.Length];
	}

	void UpdateLineMesh (){
		for(int i = 0; i < positions.Length; i ++) {
			SetVertices(i);
			SetUVs(i);
			if(i < positions.Length - 1) {
				SetIndices(i);
			}

			prePositions[i] = positions[i];
		}
	}

	void SetVertices(int index) {
		int id = index * 4;
		int vi = id;
		// w is half the core width and w2 is the extra edge band. For example, a width of 2 with
		// both rates at 0.1 gives w = 0.1 and w2 = 0.02.
		float w = width[index] * 0.5f * widthRate;
		float w2 = width[index] * edgeWidthRate * widthRate;
		// Only the transform position is subtracted to make the vertices local, so the object's
		// rotation and scale are not taken into account.
		Vector3 setPos = transform.position;
		_setVertices[vi] = positions[index] + Vector3.left * (w + w2) - setPos;
		_setVertices[vi+1] = positions[index] + Vector3.left * w - setPos;
		_setVertices[vi+2] = positions[index] + Vector3.right * w - setPos;
		_setVertices[vi+3] = positions[index] + Vector3.right * (w + w2)- setPos;
	}
	void SetUVs(int index) {
		float v = index * invPositionLength;
		int id = index * 4;
		int ui = id;
		_setUvs[ui] = new Vector2(0, v);
		// uvWidh sets aside a U margin on each side for the edge bands, and the core spans uvWidh
		// to 1 - uvWidh.
		_setUvs[ui+1] = new Vector2(uvWidh, v);
		_setUvs[ui+2] = new Vector2(1.0f - uvWidh, v);
		_setUvs[ui+3] = new Vector2(1, v);
	}
	void SetIndices(int index) {
		int vi = index * 4;
		int ii = index * 12;
		// vi to vi+3 are this point's vertices and vi+4 to vi+7 are the next point's. Each group
		// of four indices is one quad.
		_setIndices[ii] = vi;
		_setIndices[ii+1] = vi+1;
		_setIndices[ii+2] = vi+5;
		_setIndices[ii+3] = vi+4;
		_setIndices[ii+4] = vi+1;
		_setIndices[ii+5] = vi+2;
		_setIndices[ii+6] = vi+6;
		_setIndices[ii+7] = vi+5;
		_setIndices[ii+8] = vi+2;
		_setIndices[ii+9] = vi+3;
		_setIndices[ii+10] = vi+7;
		_setIndices[ii+11] = vi+6;
	}

	/// <summary>
	/// ラインを削除する
	/// </summary>
	public void ResetLines() {
		_setVertices = new Vector3[0];
		_setUvs = new Vector2[0];
		_setIndices = new int[0];
		positions = new Vector3[0];
		width = new float[0];
		// Zero matches the emptied positions. As soon as positions of another length are assigned,
		// the next Update reallocates the buffers.
		prePositionLength = 0;
		topology = MeshTopology.Quads;
		SetMesh(_setVertices, _setUvs, _setIndices);
	}
}
