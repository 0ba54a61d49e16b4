/*
 * Drives the level-up overlay from an AvatarLvUp model: Open shows or hides the animator's
 * GameObject, and each Animation event plays the effect.
 */
namespace Rabbit.Presenter.Hall.TopAndPreview
{
    using static APP_DEFINE;
    using Rabbit.Helper.Hall.TopAndPreview;
    using Rabbit.Model.Hall.TopAndPreview;
    using UniRx;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// 画面をLv.upさせるオブジェクトのプレゼンター.
    /// </summary>
    public class AvatarLvUpPresenter : MonoBehaviour
    {
        [SerializeField] private AvatarLvUpAnimator _animator;

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="avatarLvUp">画面をLv.upさせるオブジェクトのモデル</param>
        public void Init(AvatarLvUp avatarLvUp)
        {
            avatarLvUp.Open.Subscribe(_animator.gameObject.SetActive).AddTo(this);
            // For each event, this sets the yell texture for the character profile, plays the
            // level-up sound, and then passes LvFromNumbers and LvToNumbers to the animator.
            avatarLvUp.Animation.Subscribe((e) =>
            {
                _animator.SetYellTexture(e.CharaProfileId);
                AppMgrs.audio.PlaySe(SE_ID.HALL_LEVEL_UP);
                _animator.SetLv(e.LvFromNumbers, e.LvToNumbers);
            }).AddTo(this);
        }
    }
}
