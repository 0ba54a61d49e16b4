/*
 * Shows the details of the selected shop item: name, recommended mark, rarity marks, description,
 * purchase-limit text, owned count and a list of attribute entries. Each new item value from the
 * model rewrites all of these. The attribute list is rebuilt over several frames in a coroutine so
 * that old entries are gone and new ones exist before the table lays out. The purchase-limit text
 * has two forms: recommended items show their open and close dates ahead of the limit, assembled
 * in a reused StringBuilder.
 */
using System.Linq;
using System;
using System.Collections;
using System.Text;
using Rabbit.Generator.Hall.Shop;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class ItemDetailPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private UILabel _itemName;
        [SerializeField] private UILabel _itemLimitationLabel;
        [SerializeField] private UISprite[] _itemRarityMarks;
        [SerializeField] private UITable _attributeRoot;
        [SerializeField] private UILabel _itemDescription;
        [SerializeField] private UILabel _itemTimeLimitText;
        [SerializeField] private UILabel _itemCount;
        [SerializeField] private UILabel _lblPurchaseButton;
        [SerializeField] private AttributeGenerator _attributeGenerator;
        #endregion

        #region プライベート
        private ItemDetailModel _itemDetailModel;
        /// <summary>交換数限定の表示</summary>
        private readonly StringBuilder _timeLimitBuilder = new StringBuilder();
        #endregion

        /// <summary>
        /// 初期化
        /// <param name="itemDetailModel">アイテム詳細Model</param>
        /// </summary>
        public void Init(ItemDetailModel itemDetailModel)
        {
            _itemDetailModel = itemDetailModel;
            
            // Text　書き換え
            _lblPurchaseButton.text = MST_MESSAGE.HALL.HALL_SHOP_PURCHASE;
            _itemLimitationLabel.text = MST_MESSAGE.HALL.SHOP_RECOMMEND;
            
            // SkipLatestValueOnSubscribe ignores the value current at subscription, so the panel
            // only fills in when an item arrives after Init.
            _itemDetailModel.ItemData
                .SkipLatestValueOnSubscribe()
                .Subscribe(e =>
                {
                    _itemName.text = e.ItemName;
                    _itemLimitationLabel.enabled = e.PromotionType;
                    _itemDescription.text = e.ItemDescription;
                    // Marks light from the left. With Rare 3 and five marks, indices 0 to 2 are
                    // enabled and 3 and 4 disabled; Rare 0 or less lights none.
                    for (int i = 0; i < _itemRarityMarks.Length; i++)
                    {
                        _itemRarityMarks[i].enabled = e.Rare > i;
                    }

                    if (e.PromotionType)
                    {
                        // おすすめアバター(promotionType == true)の交換数は、有効期限も表示
                        OnItemPurchaseLimitChanged(e.LimitType, e.LimitCount, e.OpenDate, e.CloseDate);
                    }
                    else
                    {
                        OnItemPurchaseLimitChanged(e.LimitType, e.LimitCount);
                    }
                    
                    // A new coroutine starts for each item, after the text fields are set.
                    StartCoroutine(UpdateAttributeCoroutine(e.Attributes));
                }).AddTo(this);
            
            _itemDetailModel.ItemCount
                .Subscribe(e => { _itemCount.text = string.Format(MST_MESSAGE.HALL.ORNAMENT_OWN_FORMAT, e); })
                .AddTo(this);
        }
        
        /// <summary>
        /// アトリビュート更新Coroutine
        /// </summary>
        /// <param name="avatartAttributes">アバター属性</param>
        private IEnumerator UpdateAttributeCoroutine(System.Collections.Generic.List<MstAvatarAttribute> avatartAttributes)
        {
            // Old attribute entries are destroyed first. Unity's Destroy takes effect at the end
            // of the frame, which is why the coroutine waits a frame before adding new ones.
            _attributeRoot.GetChildList().Foreach(e =>
            {
                Destroy(e.gameObject);
            });

            // A null list leaves the table empty, with no reposition.
            if (avatartAttributes == null)
            {
                yield break;
            }
            
            yield return null;
                
            avatartAttributes.Foreach(e =>
            {
                Transform obj = _attributeGenerator.Generate(e);
                obj.SetParent(_attributeRoot.transform, false);
            });
                
            // Waits another frame so the generated entries exist before Reposition lays out the
            // table.
            yield return null;
            
            _attributeRoot.Reposition();
        }
        
        /// <summary>
        /// アイテムの購入制限が変更されたとき表示を更新する(おすすめアバター以外)
        /// <param name="limitType">交換数指定の状態</param>
        /// <param name="limitCount">交換数</param>
        /// </summary>
        private void OnItemPurchaseLimitChanged(int limitType, int limitCount)
        {
            // Cleared first, so UNLIMIT or an unlisted type leaves no stale limit text from the
            // previous item.
            _itemTimeLimitText.text = string.Empty;
            
            switch ((LimitType)limitType)
            {
                case LimitType.UNLIMIT:
                    break;
                case LimitType.ALL:
                    // ALL fills the first format with limitCount and DAILY the second; for
                    // example, ALL with limitCount 3 puts 3 into format 01.
                    _itemTimeLimitText.text = string.Format(MST_MESSAGE.HALL.SHOP_EXCHANGE_LIMIT_FORMAT_01, limitCount);
                    break;
                case LimitType.DAILY:
                    _itemTimeLimitText.text = string.Format(MST_MESSAGE.HALL.SHOP_EXCHANGE_LIMIT_FORMAT_02, limitCount);
                    break;
            }
        }
        
        /// <summary>
        /// アイテムの購入制限が変更されたとき表示を更新する(おすすめアバター)
        /// <param name="limitType">交換数指定の状態</param>
        /// <param name="limitCount">交換数</param>
        /// <param name="openDate">交換数限定OPEN日時</param>
        /// <param name="closeDate">交換数限定CLOSE日時</param>
        /// </summary>
        private void OnItemPurchaseLimitChanged(int limitType, int limitCount, DateTime openDate, DateTime closeDate)
        {
            // Both dates go through ConvertFromLanguage before they are formatted.
            openDate = openDate.ConvertFromLanguage();
            closeDate = closeDate.ConvertFromLanguage();
            
            // Setting Length to 0 empties whatever the previous item left in the builder.
            _timeLimitBuilder.Length = 0;
            _timeLimitBuilder
                .Append(openDate.ToString(MST_MESSAGE.HALL.SHOP_TIME_LIMIT_FORMAT_OPENDATE))
                .Append(closeDate.ToString(MST_MESSAGE.HALL.SHOP_TIME_LIMIT_FORMAT_CLOSEDATE));
            
            // For UNLIMIT only the open and close dates are shown. ALL and DAILY append the count
            // after the dates, each in its own format.
            switch ((LimitType)limitType)
            {
                case LimitType.UNLIMIT:
                    break;
                case LimitType.ALL:
                    _timeLimitBuilder.Append(string.Format(MST_MESSAGE.HALL.SHOP_EXCHANGE_LIMIT_FORMAT_ALL, limitCount));
                    break;
                case LimitType.DAILY:
                    _timeLimitBuilder.Append(string.Format(MST_MESSAGE.HALL.SHOP_EXCHANGE_LIMIT_FORMAT_DAILY, limitCount));
                    break;
            }
            
            _itemTimeLimitText.text = _timeLimitBuilder.ToString();
        }
        
        /// <summary>
        /// 破棄
        /// </summary>
        private void OnDestory()
        {
            _itemDetailModel.UnSubscribe();
        }
    }
}
