/*
 * Holds two integer balances, gold and sp, as reactive values seeded by the constructor;
 * UpdateMoney overwrites both.
 */
namespace Rabbit.Model.Hall.Shop
{
    using UniRx;

    public class HeaderMenuModel
    {
        private readonly ReactiveProperty<int> _gold = new ReactiveProperty<int>();
        private readonly ReactiveProperty<int> _sp = new ReactiveProperty<int>();

        public HeaderMenuModel(int gold, int sp)
        {
            _gold.Value = gold;
            _sp.Value = sp;
        }

        public IReadOnlyReactiveProperty<int> Gold
        {
            get
            {
                return _gold;
            }
        }

        public IReadOnlyReactiveProperty<int> Sp
        {
            get
            {
                return _sp;
            }
        }

        /// <summary>
        /// Gold is set before sp, so a Gold subscriber that reads Sp still sees the old sp; an
        /// unchanged value sends no notification.
        /// </summary>
        public void UpdateMoney(int gold, int sp)
        {
            _gold.Value = gold;
            _sp.Value = sp;
        }
    }
}
