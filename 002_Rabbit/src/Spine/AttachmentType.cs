namespace Spine
{
	/// <summary>The different types of attachments.</summary>
	public enum AttachmentType
	{
		/// <summary>
		/// Kinds of attachment a skin can hold.
		/// </summary>
		Region, Boundingbox, Mesh, Linkedmesh, Path
	}
}
