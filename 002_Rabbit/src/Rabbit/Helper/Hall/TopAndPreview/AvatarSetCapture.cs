/*
 * Captures what a set of cameras sees into a Texture2D at a quarter of screen resolution. Init
 * creates the render texture and parks the cameras at the origin, inactive. ToTexture2D then
 * briefly enables the cameras, renders each into that texture in array order and reads the result
 * back. Init must run before ToTexture2D.
 */
using System.Linq;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class AvatarSetCapture : MonoBehaviour
    {
        [SerializeField] Camera[] _camera;

        RenderTexture _renderTexture;

        public void Init()
        {
            // For example, a 1920x1080 screen gives 480x270, with a 24-bit depth buffer.
            _renderTexture = new RenderTexture(Screen.width/ 4, Screen.height/ 4, 24, RenderTextureFormat.ARGB32);

            _camera.Foreach(e =>
            {
                e.transform.position = Vector3.zero;
                e.gameObject.SetActive(false);
            });
        }

        public Texture2D ToTexture2D()
        {
            // ReadPixels copies from RenderTexture.active, so the capture target is made active
            // for the read and the previous target is restored afterwards.
            var currentRT = RenderTexture.active;
            RenderTexture.active = _renderTexture;

            _camera.Foreach(e =>
            {
                e.gameObject.SetActive(true);
            });
            _camera.Foreach(e =>
            {
                e.transform.position = Vector3.zero;
            });
            _camera.Foreach(e =>
            {
                e.targetTexture = _renderTexture;
            });
            _camera.Foreach(e =>
            {
                e.Render();
            });
            _camera.Foreach(e =>
            {
                e.targetTexture = null;
            });
            _camera.Foreach(e =>
            {
                e.gameObject.SetActive(false);
            });

            // RGB24 drops alpha; the returned texture is new on every call and belongs to the
            // caller.
            Texture2D capImage = new Texture2D(_renderTexture.width, _renderTexture.height, TextureFormat.RGB24, false);
            capImage.ReadPixels(new Rect(0, 0, capImage.width, capImage.height), 0, 0);
            capImage.Apply();

            RenderTexture.active = currentRT;

            return capImage;
        }
    }
}
