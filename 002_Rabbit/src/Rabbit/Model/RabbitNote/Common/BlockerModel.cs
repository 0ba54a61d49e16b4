/*
 * Holds one reactive on/off flag that starts false and is exposed to observers through Enable. Set
 * skips the write when the flag already has the requested value.
 */
using UniRx;
namespace Rabbit.Model.RabbitNote.Common
{
    public class BlockerModel : IBlockerModel
    {
        private ReactiveProperty<bool> _enable;

        public BlockerModel()
        {
            _enable = new ReactiveProperty<bool>();
            _enable.Value = false;
        }

        public ReactiveProperty<bool> Enable => _enable;

        public void Set(bool isEnable)
        {
            if (_enable.Value.Equals(isEnable))
            {
                return;
            }

            _enable.Value = isEnable;
        }

        public bool IsEnable()
        {
            return _enable.Value;
        }
    }
}
