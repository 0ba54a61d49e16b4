/*
 * Binds one tab view to a PageTabModel. Each reactive property of the model drives one widget
 * field (name text, tab colour, three depths, new-icon visibility), and every subscription is tied
 * to this GameObject through AddTo, so it ends when the object is destroyed. A tap plays the
 * decide sound and asks the model to select this tab.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    /// <summary>
    /// One board tab: name, colour, layering and the new mark; a tap selects the tab.
    /// </summary>
    public class PageTabPresenter : MonoBehaviour
    {
        [SerializeField]
        private UISprite sprTab;
        [SerializeField]
        private UILabel lblTabName;
        [SerializeField]
        private UISprite sprNewIcon;

        private PageTabModel tabModel;

        /// <summary>
        /// Meant to be called once per tab; a second call would add a second set of subscriptions
        /// on top of the first.
        /// </summary>
        public void Initialize(PageTabModel model)
        {
            tabModel = model;

            tabModel.TabName
                .Subscribe(s => lblTabName.text = s)
                .AddTo(gameObject);

            tabModel.TabColor
                .Subscribe(color => sprTab.color = color)
                .AddTo(gameObject);

            tabModel.SpriteDepth
                .Subscribe(depth => sprTab.depth = depth)
                .AddTo(gameObject);

            tabModel.LabelDepth
                .Subscribe(depth => lblTabName.depth = depth)
                .AddTo(gameObject);

            tabModel.IconDepth
                .Subscribe(depth => sprNewIcon.depth = depth)
                .AddTo(gameObject);

            tabModel.IsNew
                .Subscribe(isNew => sprNewIcon.gameObject.SetActive(isNew))
                .AddTo(gameObject);

            // The model is initialized only after every subscription is in place.
            tabModel.Initialize();
        }

        public void OnSelect()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            tabModel.Select(true);
        }
    }
}
