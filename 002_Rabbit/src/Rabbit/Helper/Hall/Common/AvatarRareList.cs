/*
 * Shows a row of rarity icons in a grid. Each icon is rented from AvatarRarePool and handed back
 * to it on Clear.
 */
using System.Collections;
using UnityEngine;

namespace Rabbit.Helper.Hall.Common
{
    public class AvatarRareList : MonoBehaviour
    {
        [SerializeField]
        private UIGrid _avatarRareGrid;

        [SerializeField]
        private AvatarRarePool _avatarRarePool;

        public void AddRareIcon(int rare)
        {
            // One icon per rarity point, so rare 3 adds three icons; zero or a negative value adds
            // none.
            for (var i = 0; i < rare; ++i)
            {
                var trans = _avatarRarePool.Rent();
                _avatarRareGrid.AddChild(trans);
                trans.localScale = Vector3.one;
            }
        }

        public void Clear()
        {
            _avatarRareGrid.GetChildList().ForEach(e =>
            {
                _avatarRareGrid.RemoveChild(e);
                _avatarRarePool.Return(e);
            });
        }

        /// <summary>
        /// Lays the grid out, then turns the grid off and back on over the next two frames.
        /// </summary>
        public IEnumerator RepositionCoroutine()
        {
            _avatarRareGrid.Reposition();
            yield return null;
            _avatarRareGrid.gameObject.SetActive(false);
            yield return null;
            _avatarRareGrid.gameObject.SetActive(true);
        }
    }
}
