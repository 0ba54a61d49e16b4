namespace Spine
{
	/// <summary>
	/// The interface for items updated by <see cref="Skeleton.Update"/>.
	/// </summary>
	public interface IUpdatable
	{
		/// <summary>
		/// Called by Skeleton.Update for each updatable item.
		/// </summary>
		void Update ();
	}
}
