/*
 * Manages a scrolling grid of costume entries together with the sort button's label and its two
 * direction arrows. Entries are added one at a time, laid out by RepositionCoroutine, which
 * signals an observer when done, and removed by Clear. Clear hands each removed entry to a pooling
 * callback supplied by the caller.
 */
using System.Collections;
using UnityEngine;
using UniRx;
using Rabbit.Hall;

namespace Rabbit.Helper.Hall.Costume
{
    public class AvatarCostumeList : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView _avatarCostumeScrollView;

        [SerializeField]
        private UIGrid _avatarCostumeGrid;

        [SerializeField]
        private UILabel _sortButtonText;

        [SerializeField]
        private UISprite _ascendingArrow;

        [SerializeField]
        private UISprite _descendingArrow;

        public void AddCostume(Transform avatarCostume)
        {
            _avatarCostumeGrid.AddChild(avatarCostume);
            // Scale is set to one after the entry has been reparented into the grid.
            avatarCostume.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Waits a frame, turns the grid off and on across frames, then resets the scroll position
        /// and lays the grid out. The observer receives one Unit and completes on the third frame.
        /// </summary>
        public IEnumerator RepositionCoroutine(IObserver<Unit> observer)
        {
            yield return null;
            _avatarCostumeGrid.gameObject.SetActive(false);
            yield return null;
            _avatarCostumeGrid.gameObject.SetActive(true);
            yield return null;
            _avatarCostumeScrollView.ResetPosition();
            _avatarCostumeGrid.Reposition();

            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        /// <summary>
        /// The caller decides where each removed transform goes through returnPool.
        /// </summary>
        public void Clear(System.Action<Transform> returnPool)
        {
            _avatarCostumeGrid.GetChildList().ForEach(e =>
            {
                _avatarCostumeGrid.RemoveChild(e);
                returnPool.Invoke(e);
            });
        }

        public void SetSortButtonText(string sortButtonText)
        {
            _sortButtonText.text = sortButtonText;
        }

        public void SetDescending(bool isDescending)
        {
            // Yellow marks the active direction: true makes the descending arrow yellow and the
            // ascending one white.
            if (isDescending)
            {
                _ascendingArrow.color = Color.white;
                _descendingArrow.color = Color.yellow;
            }
            else
            {
                _ascendingArrow.color = Color.yellow;
                _descendingArrow.color = Color.white;
            }
        }
    }
}
