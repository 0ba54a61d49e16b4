/*
 * Texture wrap modes: mirrored repeat, clamp to edge, and repeat.
 */
using UnityEngine;
using Spine;

namespace Spine
{
	public enum TextureWrap
	{
		MirroredRepeat, ClampToEdge, Repeat
	}
}
