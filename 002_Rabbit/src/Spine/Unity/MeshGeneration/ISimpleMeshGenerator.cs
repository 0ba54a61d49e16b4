/*
 * Turns a skeleton into one Unity Mesh and keeps the last result readable.
 */
using UnityEngine;

namespace Spine.Unity.MeshGeneration
{
	public interface ISimpleMeshGenerator
	{
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get; }

		/// <summary>
		/// Scale is write-only.
		/// </summary>
		float Scale { set; }
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
