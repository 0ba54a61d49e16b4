using UnityEngine;

/// <summary>
/// Inspector-driven test mesh that re-submits its arrays every frame.
/// </summary>
public class MeshDrowerTest : MeshDrower
{
	public Vector3[] _vertices;
	public Vector2[] _uv;
	public Color[] _colors;

	public int[] _indices;
	

	protected override void Update()
	{
		// Do not forget to set topology before start runtime(Only Editor)
		SetMesh(_vertices, _uv, _indices);
		colors = _colors;
		base.Update();
	}
}
