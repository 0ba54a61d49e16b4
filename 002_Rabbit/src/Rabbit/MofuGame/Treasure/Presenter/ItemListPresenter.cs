/*
 * Drives the paged treasure list. Taps become update ticks for the item presenters. Each centering
 * change updates the arrows and the page indicator. The panel starts scrolled to the requested
 * page, and the arrow buttons move one child at a time.
 */
using Rabbit.MofuGame.Treasure.Model;
using UniRx;
using UniRx.Toolkit;
using UnityEngine;
using System;

namespace Rabbit.MofuGame.Treasure.Presenter
{
    public class ItemListPresenter : BaseDataView
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private UICenterOnChild centerOnChild;
        [SerializeField] private UIPanel scrollPanel;
        [SerializeField] private GameObject next;
        [SerializeField] private GameObject previous;

        public void Init(IObservable<ItemModel> onTapAsObservable, IObserver<Unit> onUpdateOnserver, ScrollPointComponent scrollPoint, int listIndex)
        {
            // Each tap is turned into an update tick on the observer the item presenters listen
            // to.
            onTapAsObservable
                .Subscribe(_ => { onUpdateOnserver.OnNext(Unit.Default); })
                .AddTo(this);

            var onCenterCallbackEventAsObservable = Observable.FromEvent<UICenterOnChild.OnCenterCallback, GameObject>(
                action => { return centerObject => { action(centerObject); }; },
                action => { centerOnChild.onCenter += action; },
                action => { centerOnChild.onCenter -= action; });
            
            onCenterCallbackEventAsObservable
            .Subscribe(centerObject =>
            {
                // The centered child's sibling index is its page: the previous arrow hides on page
                // 0, the next arrow hides on the last child.
                var index = centerObject.transform.GetSiblingIndex();
                previous.SafeActive(index != 0);
                next.SafeActive(index < grid.GetChildList().Count - 1);              
                scrollPoint.SwitchingPoint(index);
            })
                .AddTo(this);
            
            var width = (int)scrollPanel.width;
            // The clip offset and position move in opposite directions so the panel lands on that
            // page; listIndex 2 with width 600 gives clip x 1200 and position x -1200.
            scrollPanel.clipOffset = new Vector2(listIndex*width, scrollPanel.clipOffset.y);
            scrollPanel.transform.SetLocalPositionX(-listIndex*width);
        }
        
        public void OnNext()
        {
            // Centers the child one index past the current one, e.g. from 3 to 4; there is no
            // bounds check here.
            var idx = centerOnChild.centeredObject.transform.GetSiblingIndex();
            var targetIdx = ++idx;
            var target = grid.GetChild(targetIdx);
            centerOnChild.CenterOn(target);
        }

        public void OnPrevious()
        {
            // Centers the child one index before the current one, e.g. from 3 to 2.
            var idx = centerOnChild.centeredObject.transform.GetSiblingIndex();
            var targetIdx = --idx;
            var target = grid.GetChild(targetIdx);
            centerOnChild.CenterOn(target);
        }
    }
}
