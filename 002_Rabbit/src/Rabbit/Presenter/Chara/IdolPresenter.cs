/*
 * Drives an idol's Spine character: on Init it takes the first spine source the model publishes
 * and builds the skeleton from its image, atlas and json. A click plays a confirm sound and
 * switches to a random motion.
 */
using Rabbit.Helper.Chara;
using Rabbit.Model.Chara;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Chara
{
    public class IdolPresenter : MonoBehaviour
    {
        [SerializeField]
        private SpineAnimator _spineAnimator = null;

        private IdolModel _idolModel;
        public void Init(IdolModel idolModel, SkeletonDataAssetGenerator skeletonDataAssetGenerator)
        {
            _idolModel = idolModel;
            // First() takes only one source and then completes, so later source changes on the
            // model do not rebuild the skeleton.
            _idolModel.SpineSource.First().Subscribe(e =>
            {
                _spineAnimator.SetSkeletonAnimation(skeletonDataAssetGenerator.Generate(e.Image, e.Atlas, e.Json));
            });
        }

        public void OnClickIdol()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _spineAnimator.ChangeMotionRandom();
        }
    }
}
