/*
 * Pairs an actor id with its actor view, so the story viewer can hold an id-to-actor table set in
 * the inspector.
 */
using UnityEngine;

using System;

using Serialize;

// ==============================================================================
/// <summary>
/// イベントストーリーのアクター識別クラス.
/// </summary>
// ==============================================================================
[System.Serializable]
public class EventStoryActorTable : KeyAndValue<int, EventStoryActorDataView>
{
	public EventStoryActorTable(int key, EventStoryActorDataView value) : base(key, value){}

}
