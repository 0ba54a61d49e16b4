/*
 * Texture sampling filters, from Nearest and Linear, then mipmap variants.
 */
namespace Spine
{
	public enum TextureFilter
	{
		Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
	}
}
