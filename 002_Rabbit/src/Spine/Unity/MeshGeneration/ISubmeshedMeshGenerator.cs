/*
 * Two-step generation: build an instruction from a skeleton, then a mesh from it.
 */
using System.Collections.Generic;

namespace Spine.Unity.MeshGeneration
{
	public interface ISubmeshedMeshGenerator
	{
		List<Slot> Separators { get; }

		SubmeshedMeshInstruction GenerateInstruction (Skeleton skeleton);
		/// <summary>
		/// Takes the instruction GenerateInstruction returned.
		/// </summary>
		MeshAndMaterials GenerateMesh (SubmeshedMeshInstruction wholeMeshInstruction);

		float ZSpacing { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
