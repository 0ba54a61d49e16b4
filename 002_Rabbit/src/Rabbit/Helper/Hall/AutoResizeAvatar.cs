/*
 * On Start, or from the context menu, anchors the texture to the parent with top and bottom
 * anchors cleared, so only the side anchors stay. It then restores the height and local position
 * saved before anchoring changed them.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
  public class AutoResizeAvatar : MonoBehaviour
  {
    [SerializeField]
    private UITexture _texture;

    [ContextMenu("Set")]
    private void Start()
    {
      var childPos = transform.localPosition;
      var textureHeight = _texture.height;
      _texture.SetAnchor(transform.parent);
      _texture.bottomAnchor = new UIRect.AnchorPoint();
      _texture.topAnchor = new UIRect.AnchorPoint();
      _texture.UpdateAnchors();
      _texture.height = textureHeight;
      transform.localPosition = childPos;
    }

    [ContextMenu("SetTexture")]
    public void SetTexture()
    {
      // Fills the texture field from this GameObject via the context menu.
      _texture = gameObject.GetComponent<UITexture>();
    }
  }
}
