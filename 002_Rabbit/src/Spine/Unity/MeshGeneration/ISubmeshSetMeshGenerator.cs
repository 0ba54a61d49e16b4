/*
 * Builds mesh and materials from submesh instructions.
 */
namespace Spine.Unity.MeshGeneration
{
	public interface ISubmeshSetMeshGenerator
	{
		/// <summary>
		/// startSubmesh and endSubmesh pick the slice of instructions used.
		/// </summary>
		MeshAndMaterials GenerateMesh (ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh);
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
