/*
 * Links the idol icon list view with its model in both directions. Generated icons are added to
 * the view, the model's Open value drives the view's open state, and the view's Animating state is
 * written back to the model. The view's toggle sound events are played through the audio manager.
 */
using Rabbit.Helper.Hall.Costume;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class IdolIconListPresenter : MonoBehaviour
    {
        [SerializeField]
        private IdolIconList _idolIconList = null;

        public void Init(IIdolIconListModel idolIconListModel, IIdolIconGenerator idolIconGenerator)
        {
            idolIconGenerator.OnCreate
                .Subscribe(_idolIconList.AddIdolIcon)
                .AddTo(this);

            idolIconListModel.Open
                .SkipLatestValueOnSubscribe()
                .Subscribe(e =>
                {
                    _idolIconList.SwitchOpen(e.Item1, e.Item2);
                })
                .AddTo(this);

            _idolIconList.Animating
                .SkipLatestValueOnSubscribe()
                .Subscribe(idolIconListModel.SetAnimating)
                .AddTo(this);

            _idolIconList.ToggleSe
                .Skip(2) // 初回起動効果音抑制
                .Subscribe(e =>
                {
                    AppMgrs.audio.PlaySe(e);
                })
                .AddTo(this);

        }
    }
}
