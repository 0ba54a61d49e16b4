/*
 * Four blend modes; member names are lower-case, unlike sibling enums.
 */
namespace Spine
{
	public enum BlendMode
	{
		normal, additive, multiply, screen
	}
}
