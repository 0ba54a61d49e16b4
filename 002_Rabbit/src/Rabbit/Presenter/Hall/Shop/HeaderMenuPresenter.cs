/*
 * Shows the shop title and keeps the gold and SP labels in step with the model, formatting each
 * value with the format string set on the component.
 */
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class HeaderMenuPresenter : MonoBehaviour
    {
        [SerializeField] private UILabel _gold;
        [SerializeField] private UILabel _sp;
        [SerializeField] private UILabel _title;
        [SerializeField] private string _goldFormat;
        [SerializeField] private string _spFormat;
        
        private HeaderMenuModel _headerMenuModel;

        /// <summary>
        /// 初期化
        /// <param name="headerMenuModel">ヘッダーメニューModel</param>
        /// </summary>
        public void Init(HeaderMenuModel headerMenuModel)
        {
            _headerMenuModel = headerMenuModel;

            _title.text = MST_MESSAGE.HALL.HALL_SHOP_TITLE;
            
            // Each change of Gold or Sp rewrites its label through ToString with the serialized
            // format, and the subscriptions end when this component is destroyed.
            _headerMenuModel.Gold
                .Subscribe(e => { _gold.text = e.ToString(this._goldFormat); })
                .AddTo(this);

            _headerMenuModel.Sp
                .Subscribe(e => { _sp.text = e.ToString(_spFormat); })
                .AddTo(this);
        }
    }
}
