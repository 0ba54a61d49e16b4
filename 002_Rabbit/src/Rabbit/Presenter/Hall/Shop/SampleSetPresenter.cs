/*
 * Fills one sample-set card from an avatar sample record: an image loaded by name, a colored
 * title, a colored open-to-close period and a tinted back panel.
 */
using Rabbit.Model.Hall.Shop;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class SampleSetPresenter : MonoBehaviour{
        [SerializeField]
        private GameImageView _imageView = null;
        
        [SerializeField]
        private UILabel _name = null;
        
        [SerializeField]
        private UILabel _date = null;
        
        [SerializeField]
        private UISprite _backface = null;
        
        private const string PERIOD_FORMAT = "{0} ~ {1}";
        private const string DATE_FORMAT = "yyyy/MM/dd HH:mm";

        public void Init(MstAvatarSampleData data){
            _imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE;
            // The image type is set on the view before loading. The name comes from formatting the
            // sample id into the name pattern stored for that same image type.
            var format = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE];
            var imageName = string.Format(format, data.sampleId);
            _imageView.LoadImageName(imageName);

            UtilComponent.SetLabel(_name, data.name);
            UtilComponent.SetWidgetColor(_name, data.nameColor); 
            // Both dates pass through ConvertFromLanguage before being formatted as year/month/day
            // hour:minute, then joined as "open ~ close".
            var period = string.Format(PERIOD_FORMAT, data.openDate.ConvertFromLanguage().ToString(DATE_FORMAT), data.closeDate.ConvertFromLanguage().ToString(DATE_FORMAT));
            UtilComponent.SetLabel(_date, period);
            UtilComponent.SetWidgetColor(_date, data.dateColor);
            UtilComponent.SetWidgetColor(_backface, data.backfaceColor);
        }
    }
}
