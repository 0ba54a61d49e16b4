/*
 * Configures one live command button for a situation. SetSprite picks which sprite name the button
 * shows in its disabled state, and SetEnabled switches the collider and the button's visual state
 * together.
 */
using Rabbit.Model.Hall;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// ライブコマンドボタンのクラスです
    /// </summary>
    public class LiveCommandButton : MonoBehaviour
    {
        /// <summary> シチュエーション </summary>
        [SerializeField]
        private SITUATION _situation = default(SITUATION);
        /// <summary> オンのスプライト名 </summary>
        [SerializeField]
        private string _onSpriteName = null;
        /// <summary> オフのスプライト名 </summary>
        [SerializeField]
        private string _offSpriteName = null;
        /// <summary> BoxCollider </summary>
        [SerializeField]
        private BoxCollider _boxCollider = null;
        /// <summary> ボタン </summary>
        [SerializeField]
        private UIButton _button = null;

        /// <summary>
        /// シチュエーションのアクセサー
        /// </summary>
        public SITUATION Situation { get { return _situation; } }

        /// <summary>
        /// スプライトをセットします
        /// </summary>
        public void SetSprite(bool selected)
        {
            if (selected)
            {
                // Only disabledSprite changes, so the on/off look appears only while the button is
                // in the Disabled state.
                _button.disabledSprite = _onSpriteName;
            }
            else
            {
                _button.disabledSprite = _offSpriteName;
            }
        }

        /// <summary>
        /// 有効状態をセットします
        /// </summary>
        /// <param name="enabled">アクティブかどうか</param>
        public void SetEnabled(bool enabled)
        {
            // With the collider off, touches no longer reach the button; the true argument applies
            // the new state immediately instead of tweening to it.
            _boxCollider.enabled = enabled;

            if (enabled)
            {
                _button.SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                _button.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }
}
