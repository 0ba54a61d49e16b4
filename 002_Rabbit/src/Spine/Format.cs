/*
 * Texture pixel formats, listed from single-channel Alpha to RGBA8888.
 */
using UnityEngine;
using Spine;

namespace Spine
{
	public enum Format
	{
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}
}
