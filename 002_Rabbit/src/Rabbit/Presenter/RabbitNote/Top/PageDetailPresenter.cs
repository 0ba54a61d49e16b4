/*
 * Shows a note page's title and hosts its grid of child entries. Children are added with AddChild,
 * laid out by the Reposition coroutine and cleared by DestroyAll, which also returns the scroll
 * bar to the start.
 */
using UnityEngine;
using UniRx;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Model.RabbitNote.Top;

    public class PageDetailPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private Transform trParent;
        [SerializeField]
        private UIScrollBar scrollBar;
        [SerializeField]
        private UILabel lblButtonTitle;
        [SerializeField]
        private UIScrollView scrollView;

        public void Initialize(IPageDetailModel model)
        {
            model.NoteTitle
                .Where(s => !string.IsNullOrEmpty(s))
                .Subscribe(s => lblTitle.text = s)
                .AddTo(gameObject);

            lblButtonTitle.text = MST_MESSAGE.RABBIT_NOTE.TRANSITION_MAP;
        }

        public void AddChild(Transform child)
        {
            child.SetParent(trParent, false);
        }

        public IEnumerator Reposition(Action callback = null)
        {
            // Waits one frame before layout; the callback then runs after the grid is repositioned
            // but before the scroll bars are updated.
            yield return null;
            trParent.GetComponent<UIGrid>().Reposition();

            if (callback != null)
            {
                callback();
            }

            scrollView.UpdateScrollbars();
        }

        public void DestroyAll(Action finishedCallback)
        {
            // With no children the callback runs at once and the scroll bar keeps its value.
            if (trParent.childCount.Equals(0))
            {
                finishedCallback();
                return;
            }

            UtilComponent.DestroyChildren(trParent);
            scrollBar.value = 0;
            finishedCallback();
        }
    }
}
