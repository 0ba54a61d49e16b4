/*
 * Fills a UIGrid with attribute labels rented from AvatarAttributePool and gives every grid child
 * back to that pool on Clear. RepositionCoroutine lays the grid out and toggles it off and on.
 */
using System.Collections;
using UnityEngine;

namespace Rabbit.Helper.Hall.Common
{
  public class AvatarAttributeList : MonoBehaviour
  {
    [SerializeField]
    private UIGrid _attributeListGrid;

    [SerializeField]
    private AvatarAttributePool _avatarAttributePool;

    public void AddAttribute(string attributeName)
    {
      var attributeTr = _avatarAttributePool.Rent(attributeName);
      // Passing false keeps the label's local position, rotation and scale under the grid.
      attributeTr.SetParent(_attributeListGrid.transform, false);
    }

    public void Clear()
    {
      _attributeListGrid.GetChildList().ForEach( _avatarAttributePool.Return);
    }

    public IEnumerator RepositionCoroutine()
    {
      _attributeListGrid.Reposition();
      // 1フレーム待たないとActiveに指定した際にRepositionされない
      yield return null;
      // Turning the grid off and on, one frame apart, makes the layout show after Reposition.
      _attributeListGrid.gameObject.SetActive(false);
      yield return null;
      _attributeListGrid.gameObject.SetActive(true);
      yield return null;
    }
  }
}
