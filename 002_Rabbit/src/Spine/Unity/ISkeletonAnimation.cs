/// <summary>
/// Renderer-agnostic interface for an animated skeleton component that supports bone update methods.
/// </summary>
namespace Spine.Unity
{
	/// <summary>
	/// Handler for bone updates; receives the component whose bones are being updated.
	/// </summary>
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animatedSkeletonComponent);

	public interface ISkeletonAnimation
	{
		/// <summary>
		/// Raised at each bone update stage: local, world, then complete.
		/// </summary>
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		void LateUpdate();
		Skeleton Skeleton { get; }
	}
}
