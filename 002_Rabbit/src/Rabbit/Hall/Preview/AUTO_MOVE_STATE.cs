/*
 * NONE is zero, so an unassigned field of this type reads as NONE.
 */
namespace Rabbit.Hall.Preview
{
    /// <summary>
    /// 自動移動の状態.
    /// </summary>
    public enum AUTO_MOVE_STATE
    {
        NONE = 0,

        WALK = 1,

        RUN = 2,

        POSE = 3,
    }
}
