/*
 * Motion kinds by number, and the values are not contiguous: WEAR is 12 while MAX is 9.
 */
namespace Rabbit.Helper.Chara
{
    /// <summary>
    /// モーションの種類.
    /// </summary>
    public enum MotionList
    {
        WALK = 1,

        RUN = 2,

        IDOL = 3,

        WAVE_HANDS = 4,

        JUMP = 5,

        WINK = 6,

        PAIN = 7,

        JOY = 8,

        WEAR = 12,

        MAX = 9,
    }
}
