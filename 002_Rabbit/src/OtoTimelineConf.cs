/*
 * Unity asset holding a timeline's shape, direction, beats per shape and marker speed;
 * ExpandedShape is not serialized.
 */
using System;
using UnityEngine;

public class OtoTimelineConf : ScriptableObject
{
	public OtoJsonContainer Shape;
	[NonSerialized]
	public OtoVectorPathData.Path ExpandedShape;
	public bool IsReversed;
	public int BeatsPerShape = 10;
	public float MarkerSpeed = 1;

	public Vector2 postionInfo;
}
