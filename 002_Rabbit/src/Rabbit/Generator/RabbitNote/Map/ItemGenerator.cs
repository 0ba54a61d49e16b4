/*
 * Builds an item's view and model pair: a copy of the serialized prefab supplies the ItemPresenter
 * component, while a new ItemModel wraps the given ItemData and GridStatus, and both come back
 * through out parameters without being connected here.
 */
using UnityEngine;

using Rabbit.Presenter.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Map;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Generator.RabbitNote.Map
{
    /// <summary>
    /// MVPアイテム生成クラス
    /// </summary>
    public class ItemGenerator : MonoBehaviour
    {
        /// <summary>
        /// アイテム  / SP音符Prefab
        /// </summary>
        [SerializeField]
        private GameObject prefab;

        /// <summary>
        /// MVPアイテムを生成する
        /// </summary>
        /// <param name="presenter">アイテム用Presenter</param>
        /// <param name="model">アイテム用Model</param>
        /// <param name="itemData">アイテム情報</param>
        /// <param name="gridStatus">生成するグリッドの状態</param>
        public void Generate(
            out ItemPresenter presenter, out IItemModel model,
            ItemData itemData, GridStatus gridStatus)
        {
            // Each call instantiates a fresh copy, so the caller owns the new GameObject.
            var go = Instantiate(prefab);
            presenter = go.GetComponent<ItemPresenter>();
            model = new ItemModel(itemData, gridStatus);
        }
    }
}
