using UnityEngine;

namespace Spine.Unity
{
	/// <summary>
	/// Renderer-agnostic interface for an animated component with an AnimationState.
	/// </summary>
	public interface IAnimationStateComponent
	{
		/// <summary>
		/// The AnimationState that drives this component's skeleton.
		/// </summary>
		AnimationState AnimationState { get; }
	}
}
