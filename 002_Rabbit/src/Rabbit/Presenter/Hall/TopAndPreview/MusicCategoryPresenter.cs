/*
 * Shows a music category's name in a label and, on click, plays the confirm sound and selects that
 * category in its model; only the first Name value is read.
 */
using UnityEngine;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class MusicCategoryPresenter : MonoBehaviour
    {
        [SerializeField]
        UILabel _label;
        MusicCategoryModel _musicCategoryModel;
        
        public void Init(MusicCategoryModel musicCategoryModel)
        {
            _musicCategoryModel = musicCategoryModel;
            
            _musicCategoryModel.Name.First().Subscribe(e =>
            {
                _label.text = e;
            });
        }

        public void OnClickSelf()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _musicCategoryModel.Select();
        }
    }
}
