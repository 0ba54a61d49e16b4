/*
 * Loads the image at the given path into the banner on Init, then sizes its texture pixel-perfect.
 */
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{ 
    public class AvatarSampleBannerPresenter : MonoBehaviour
    {
        [SerializeField] private GameImageView _banner;
        
        public void Init(string path)
        {
            _banner.LoadImageName(path, false);
            _banner.texture.MakePixelPerfect();
        }
    }
}
