/*
 * Adds nothing to StoryDataView and only gives event stories their own type.
 */
using UnityEngine;

public class EventStoryDataView : StoryDataView {

}
