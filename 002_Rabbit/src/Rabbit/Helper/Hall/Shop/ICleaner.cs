/*
 * Single-method contract for objects that perform a Clean operation.
 */
using Spine.Unity;

namespace Rabbit.Helper.Hall.Shop
{
    public interface ICleaner
    {
        void Clean();
    }
}
