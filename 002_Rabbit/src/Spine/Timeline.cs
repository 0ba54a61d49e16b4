namespace Spine
{
	/// <summary>The interface for all timelines.</summary>
	public interface Timeline
	{
		/// <summary>Applies this timeline to the skeleton.</summary>
		/// <param name="skeleton">The skeleton the timeline is being applied to. This provides access to the bones, slots, and other skeleton components the timeline may modify.</param>
		/// <param name="lastTime">The last time in seconds this timeline was applied.</param>
		/// <param name="time">The time in seconds the timeline should be applied. Some timelines trigger only at specific times rather than every frame.</param>
		/// <param name="events">Any event timeline events that occur are added to the events list. May be null if no events occur in the time threshold.</param>
		/// <param name="alpha">The interpolation amount between the pose's current value and this timeline's value.
		/// The timeline should modify the pose's value using something like: <c>value += (timelineValue - value) * alpha</c>.
		/// If alpha is 1, the timeline's value should replace the pose's value. If alpha is 0, the timeline should have no effect.
		/// This value is typically slowly increased from 0 to 1 over a mix duration as the state is changed to a new animation.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
