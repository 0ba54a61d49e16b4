/*
 * Shows one save slot from a SlotModel: its thumbnail, name and update date, with a highlight
 * frame while the slot is selected. Only the name and the selected state keep following the model;
 * the thumbnail and date are taken once. Clicking the slot plays a sound and toggles selection in
 * the model, which comes back through Selected to OnSelected.
 */
using System;
using Rabbit.Model.Hall.TopAndPreview;
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    /// <summary>
    /// SlotPresenter.
    /// </summary>
    public class SlotPresenter : MonoBehaviour
    {
        [SerializeField] private UILabel _updateDate;
        [SerializeField] private UILabel _name;
        [SerializeField] private UITexture _thumbnail;
        [SerializeField] private UIWidget _frame;
        [SerializeField] private UISprite _line;
        
        private SlotModel _slotModel;

        /// <summary>
        /// このPresenterを初期化します.
        /// </summary>
        /// <param name="slotModel">初期化に利用するModel</param>
        public void Init(SlotModel slotModel)
        {
            _slotModel = slotModel;

            _slotModel
                .Thumbnail
                .First()
                .Subscribe(e => {
                    _thumbnail.SetTextureForScreenshot(e);
                    }).AddTo(this);

            _slotModel
                .Name
                .Subscribe(e => {
                    _name.text = e;
                    }).AddTo(this);

            _slotModel
                .UpdateDate
                .First()
                .Subscribe(e => {
                    // The "d" standard format writes the short date of the current culture.
                    _updateDate.text = e.ToString("d");
                    }).AddTo(this);

            _slotModel
                .Selected
                .Subscribe(OnSelected)
                .AddTo(this);
            
            // Runs after the subscriptions, so for a new slot it replaces any date they have
            // already written with a placeholder.
            if (_slotModel.NewFlg)
            {
                _updateDate.text = "---";
            }
        }
        
        /// <summary>
        /// A selected slot tints the line and the date text with the frame's colour and shows the
        /// frame; a deselected one resets both to white and hides it.
        /// </summary>
        private void OnSelected(bool selected)
        {
            if (selected)
            {
                _line.color = _frame.color;
                _updateDate.color = _frame.color;
            }
            else
            {
                _line.color = Color.white;
                _updateDate.color = Color.white;
            }

            _frame.gameObject.SetActive(selected);
        }
        
        /// <summary>
        /// 自身がクリックされた時の処理
        /// </summary>
        public void OnClickSelf()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _slotModel.ToggleSelected();
        }
    }
}
