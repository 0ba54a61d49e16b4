/*
 * Four mark kinds, where None is the default zero value.
 */
namespace Rabbit.Gacha.Top
{
    public enum MarkType
    {
        None,

        Sale,

        CountLimit,

        PaidOnly,
    }
}
