/*
 * Makes one ornament item icon per call. It instantiates the prefab, initialises its
 * AvatarItemIconPresenter with the model and the given rare icon pool, and returns the Transform
 * for the caller to place. Nothing is pooled here, so every call creates a new object.
 */
namespace Rabbit.Helper.Hall.Ornament
{
    using Rabbit.Model.Hall.Ornament;
    using Rabbit.Presenter.Hall.Ornament;
    using UnityEngine;

    /// <summary>
    /// アバター装飾アイコン生成
    /// </summary>
    public class AvatarItemIconGenerator : MonoBehaviour
    {
        /// <summary>
        /// アイテムアイコンプレハブ
        /// </summary>
        [SerializeField]
        private GameObject _objItemPrefab;

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="itemModel">アバター装飾アイコンモデル</param>
        /// <param name="rareIconPool">レアアイコンプール</param>
        /// <returns>生成したアイコンのTransform</returns>
        public Transform Generate(AvatarItemIconModel itemModel, RareIconPool rareIconPool)
        {
            GameObject obj = Instantiate(this._objItemPrefab);
            var avatarItemIconPresenter = obj.GetComponent<AvatarItemIconPresenter>();
            avatarItemIconPresenter.Init(itemModel, rareIconPool);

            return avatarItemIconPresenter.transform;
        }
    }
}
