/*
 * Creates a new sprite object for one digit by cloning a prefab and assigning the matching sprite
 * from a serialized array.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// アバターエフェクトの声援演出用数値画像生成クラスです
    /// </summary>
    public class AvatarYellEffectSpriteGenerator : MonoBehaviour
    {
        /// <summary> インスタンス化のための数値スプライトプレハブ </summary>
        [SerializeField]
        private GameObject _prefab = null;
        /// <summary> 数値のスプライト配列 </summary>
        [SerializeField]
        private Sprite[] _numbers = null;

        /// <summary>
        /// 単数値画像を生成します
        /// </summary>
        public SpriteRenderer GenerateNumber(int number)
        {
            // number indexes _numbers directly, so it must lie between 0 and the array length
            // minus one; e.g. 7 picks _numbers[7].
            return InstantiateSpriteTransform(_numbers[number]);
        }

        /// <summary>
        /// スプライトトランスフォームをインスタンス化して返します
        /// </summary>
        private SpriteRenderer InstantiateSpriteTransform(Sprite sprite)
        {
            // Each call makes a new object that the caller owns, and the prefab must carry a
            // SpriteRenderer.
            var go = Instantiate(_prefab);
            var spriteRenderer = go.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprite;
            return spriteRenderer;
        }
    }
}
