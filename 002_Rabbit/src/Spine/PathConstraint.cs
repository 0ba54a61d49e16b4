/*
 * Three enums setting how path constraints position, space and rotate.
 */
namespace Spine
{
	public enum PositionMode
	{
		Fixed, Percent
	}

	public enum SpacingMode
	{
		Length, Fixed, Percent
	}

	public enum RotateMode
	{
		Tangent, Chain, ChainScale
	}
}
