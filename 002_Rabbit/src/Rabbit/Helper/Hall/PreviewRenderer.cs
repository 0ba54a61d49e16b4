/*
 * Renders several cameras into one RenderTexture and shows it on a UITexture. The texture is sized
 * to that widget, and it is released and destroyed when this object is destroyed.
 */
using System.Linq;
using System.Collections;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class PreviewRenderer : MonoBehaviour
    {
        [SerializeField]
        private UITexture _texture;

        [SerializeField]
        private Camera[] _cameraArray;

        [SerializeField]
        private UIWidget _widget;

        private RenderTexture _renderTexture;

        private IEnumerator Start()
        {
            // The texture matches the UITexture's size and has a 24-bit depth buffer.
            var renderTexture = _renderTexture = new RenderTexture(_texture.width, _texture.height, 24);

            _texture.mainTexture = renderTexture;
            _cameraArray.Foreach(e => e.targetTexture = renderTexture);

            yield return null;

            if (_widget != null)
            {
                // Waits one frame, then scales every camera's orthographic size by 640 divided by
                // the widget height. For example, a height of 320 gives 2, which doubles the size.
                var size = 640f / _widget.height;
                _cameraArray.Foreach(e => { e.orthographicSize *= size; });
            }
        }

        private void OnDestroy()
        {
            if (_renderTexture != null)
            {
                _renderTexture.Release();
                Destroy(_renderTexture);
                _renderTexture = null;
            }
        }

        public void ToggleSub3Camera(bool isIdol)
        {
            // Needs at least eight cameras. Camera 2 is on when isIdol is false, and camera 7 is
            // on when it is true.
            _cameraArray[2].enabled = (!isIdol);
            _cameraArray[7].enabled = (isIdol);
        }
    }
}
