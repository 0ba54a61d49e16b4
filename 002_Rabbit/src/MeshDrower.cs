/*
 * Owns a dynamic Mesh on its MeshFilter and uploads the protected vertex, uv, color and index
 * arrays into it. SetMesh only swaps arrays and marks the mesh dirty; Update uploads once per
 * dirty frame, or every frame when realTimeUpdate is set.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(MeshFilter)), RequireComponent(typeof(MeshRenderer))]
public class MeshDrower : MonoBehaviour
{
	protected Vector3[] vertices;
	protected Vector2[] uv;
	protected Color[] colors;
	protected int[] indices;

	public MeshTopology topology;

	private Mesh _mesh;
	private MeshFilter _filter;
	private MeshRenderer _renderer;

	public bool realTimeUpdate = false;
	protected bool isChanged = false;

	private int preVerticesLength = 0;
    
	/// <summary>
	/// Subclasses must fill vertices, uv and indices before calling this, as SlideLineDrower does
	/// through ResetLines.
	/// </summary>
	protected virtual void Awake()
	{
		_mesh = new Mesh();
		_filter = GetComponent<MeshFilter>();
		_renderer = GetComponent<MeshRenderer>();
		_mesh.MarkDynamic();
		_filter.mesh = _mesh;

		_mesh.vertices = vertices;
		_mesh.uv = uv;
		_mesh.SetIndices(indices, topology, 0);
	}

	public void SetMaterial(Material material)
	{
		_renderer.material = material;
	}

	public void SetMesh(Vector3[] _vertices = null, Vector2[] _uv = null, int[] _indices = null)
	{
		if (_vertices != null)
		{
			vertices = _vertices;
			isChanged = true;
		}

		if (_uv != null)
		{
			uv = _uv;
			isChanged = true;
		}

		if (_indices != null)
		{
			indices = _indices;
			isChanged = true;
		}
	}

	protected virtual void Update()
	{
		if (realTimeUpdate || isChanged)
		{
			UpdateMesh();
			isChanged = false;
		}
	}



	protected void UpdateMesh()
	{
		if (vertices.Length == 0)
		{
			// An empty array clears the mesh once, on the frame the count drops to zero.
			if (preVerticesLength != 0)
			{
				_mesh.Clear();
			}
		}
		else
		{
			// Clearing first lets a shorter vertex array be assigned while the old indices still
			// point past it.
			if (vertices.Length < _mesh.vertexCount)
			{
				_mesh.Clear();
			}
			_mesh.vertices = vertices;
			_mesh.uv = uv;
			_mesh.colors = colors;
            _mesh.SetIndices(indices, topology, 0 );
		}
		preVerticesLength = vertices.Length;
	}
}
