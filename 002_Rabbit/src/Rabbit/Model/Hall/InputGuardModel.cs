/*
 * Holds one shared boolean flag; Guard hands out the writable property itself, so holders such as
 * the detail and list models see and change the same value.
 */
using UniRx;

namespace Rabbit.Model.Hall
{
    public class InputGuardModel : IInputGuardModel
    {
        private readonly BoolReactiveProperty _guard = new BoolReactiveProperty();
        public BoolReactiveProperty Guard
        {
            get { return _guard; }
        }

        public InputGuardModel()
        {
        }

        public void SetGuard(bool guard)
        {
            Guard.Value = guard;
        }
    }
}
