/*
 * Builds attachment objects of four kinds for a given skin and name.
 */
namespace Spine
{
	/// <summary>
	/// Loads attachments from skeleton data.
	/// </summary>
	public interface AttachmentLoader
	{
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);

		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);

		/// <summary>
		/// These two kinds take no path argument.
		/// </summary>
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);
		PathAttachment NewPathAttachment (Skin skin, string name);
	}
}
