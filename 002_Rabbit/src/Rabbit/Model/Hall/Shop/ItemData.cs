/*
 * Read-only value describing one shop entry. It is built either from an exchange row with its
 * avatar item and attribute list, or as a placeholder through the Unit overload. The item category
 * decides which asset names are filled, whether icon, spine files, asset bundle or thumbnail; the
 * rest stay null. Every property simply returns its field.
 */
namespace Rabbit.Model.Hall.Shop
{
    using UniRx;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// As a struct, default(ItemData) has null strings, zero ids and DateTime.MinValue, unlike the
    /// Unit placeholder, which uses -1 ids and a "-" name.
    /// </summary>
    public struct ItemData
    {      
        private readonly int _exchangeId;
        private readonly int _avatarItemId;
        private readonly bool _limitedTimeFlag;
        private readonly int _category;
        private readonly int _positionGroup;
        private readonly int _priceItemType;
        private readonly int _price;
        private readonly int _limitType;
        private readonly int _limitCount;
        private readonly DateTime _openDate;
        private readonly DateTime _closeDate;
        private readonly string _iconPath;
        private readonly string _thumbnailPath;
        private readonly string _itemName;
        private readonly string _itemDescription;
        /// <summary>
        /// Stores the caller's list reference as is; readonly only fixes the reference, so changes
        /// to the list show through Attributes.
        /// </summary>
        private readonly List<MstAvatarAttribute> _attributes;
        private readonly int _rare;
        private readonly bool _promotionType;
        private readonly string _assetBundlePath;
        private readonly string _assetBundleName;
        private readonly bool _motionFlg;
        private readonly string _imageName;
        private readonly string _atlasName;
        private readonly string _jsonName;

        public ItemData(MstAvatarExchange avatarExchange, MstAvatarItem avatarItem, List<MstAvatarAttribute> avatarAttributes)
        {
            // A struct constructor must assign every field, so the seven asset fields start as
            // null and only the category branch overwrites some of them.
            _iconPath = null;
            _thumbnailPath = null;
            _assetBundlePath = null;
            _assetBundleName = null;
            _imageName = null;
            _atlasName = null;
            _jsonName = null;

            // Uses the exchange row's category. An idol gets an icon, a bundle path and spine
            // image, atlas and json names. Any other category gets an item icon plus either a
            // bundle path and name or a static thumbnail, never both.
            switch ((CATEGORY)avatarExchange.Category)
            {
                case CATEGORY.Idol:
                    // Every asset name is formatted from the avatar item id.
                    _iconPath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON], avatarItem.AvatarItemID);
                    _assetBundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, avatarItem.AvatarItemID);
                    _imageName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_IMAGE_NAME, avatarItem.AvatarItemID);
                    _atlasName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_ATLAS_NAME, avatarItem.AvatarItemID);
                    _jsonName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_JSON_NAME, avatarItem.AvatarItemID);
                    break;
                default:
                    _iconPath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], avatarItem.AvatarItemID);
                    // This test reads the avatar item's own category, while the switch above uses
                    // the exchange row's category.
                    if (avatarItem.MotionFlg || avatarItem.Category == (int) CATEGORY.StageItem)
                    {
                        _assetBundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, avatarItem.AvatarItemID);
                        _assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM_NAME, avatarItem.AvatarItemID);
                    }
                    else
                    {
                        _thumbnailPath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM], avatarItem.AvatarItemID);
                    }
                    break;
            }
 
            _exchangeId = avatarExchange.ExchangeID;
            // The id comes from the exchange row; ItemFactory only pairs rows whose AvatarItemID
            // equals the item's.
            _avatarItemId = avatarExchange.AvatarItemID;
            _category = avatarExchange.Category;
            _positionGroup = avatarItem.PositionGroup; 
            // Both LimitedTimeFlag and PromotionType are read from PromotionType, so the two
            // properties always match.
            _limitedTimeFlag = avatarExchange.PromotionType;
            _priceItemType = avatarExchange.PriceItemType;
            _price = avatarExchange.Price;
            _itemName = avatarExchange.Name;
            _itemDescription = avatarExchange.Description;
            _limitType = avatarExchange.LimitType;
            _limitCount = avatarExchange.LimitCount;
            _openDate = avatarExchange.OpenDate;
            _closeDate = avatarExchange.CloseDate;
            _attributes = avatarAttributes;
            _rare = avatarItem.Rare;
            _promotionType = avatarExchange.PromotionType;
            // Background and StageItem report motion true whatever the item flag says. For
            // example, a Background row whose item has MotionFlg false still has ThumbnailPath set
            // and AssetBundlePath null from the branch above.
            if (_category == (int)CATEGORY.Background || _category == (int)CATEGORY.StageItem)
            {
                _motionFlg = true;
            }
            else
            {
                _motionFlg = avatarItem.MotionFlg;
            }
        }

        /// <summary>
        /// The Unit argument only selects this overload; it builds the "nothing selected" entry
        /// that ItemDetailModel shows for a null item.
        /// </summary>
        public ItemData(Unit a)
        {
            // defvalue
            _iconPath = null;
            _thumbnailPath = null;
            _assetBundlePath = null;
            _assetBundleName = null;
            _imageName = null;
            _atlasName = null;
            _jsonName = null;

            _exchangeId = -1;
            _avatarItemId = -1;
            _category = -1;
            _positionGroup = -1;
            _limitedTimeFlag = false;
            _priceItemType = -1;
            _price = 0;
            _itemName = "-";
            _itemDescription = MST_MESSAGE.HALL.NO_SHOP;
            _limitType = 0;
            _limitCount = 0;
            // Open and close are both set to the current app time, so the placeholder's window has
            // zero length.
            _openDate = AppDateTime.Now;
            _closeDate = AppDateTime.Now;
            // Callers reading Attributes from a placeholder get null, not an empty list.
            _attributes = null;
            _rare = 0;
            _promotionType = false;
            _motionFlg = false;
        }

        public int ExchangeId
        {
            get
            {
                return _exchangeId;
            }
        }

        public int AvatarItemId
        {
            get
            {
                return _avatarItemId;
            }
        }

        public bool LimitedTimeFlag
        {
            get
            {
                return _limitedTimeFlag;
            }
        }

        public int LimitType
        {
            get
            {
                return _limitType;
            }
        }

        public int LimitCount
        {
            get
            {
                return _limitCount;
            }
        }

        public DateTime OpenDate
        {
            get
            {
                return _openDate;
            }
        }

        public DateTime CloseDate
        {
            get
            {
                return _closeDate;
            }
        }

        public int Category
        {
            get
            {
                return _category;
            }
        }

        public int PositionGroup
        {
            get
            {
                return _positionGroup;
            }
        }

        public int PriceItemType
        {
            get
            {
                return _priceItemType;
            }
        }

        public int Price
        {
            get
            {
                return _price;
            }
        }

        /// <summary>
        /// Always set for entries built from an exchange row; null for the placeholder.
        /// </summary>
        public string IconPath
        {
            get
            {
                return _iconPath;
            }
        }

        /// <summary>
        /// Non-null only for non-idol entries whose item has neither the motion flag nor the
        /// StageItem category.
        /// </summary>
        public string ThumbnailPath
        {
            get
            {
                return _thumbnailPath;
            }
        }

        public string ItemName
        {
            get
            {
                return _itemName;
            }
        }

        public string ItemDescription
        {
            get
            {
                return _itemDescription;
            }
        }

        public List<MstAvatarAttribute> Attributes
        {
            get
            {
                return _attributes;
            }
        }

        public int Rare
        {
            get
            {
                return _rare;
            }
        }

        public bool PromotionType
        {
            get
            {
                return _promotionType;
            }
        }

        public bool MotionFlg
        {
            get
            {
                return _motionFlg;
            }
        }

        /// <summary>
        /// Set for idols and for motion or StageItem entries; null for thumbnail entries.
        /// </summary>
        public string AssetBundlePath
        {
            get
            {
                return _assetBundlePath;
            }
        }

        /// <summary>
        /// Set only in the non-idol bundle branch, so idols have a bundle path but no bundle name.
        /// </summary>
        public string AssetBundleName
        {
            get
            {
                return _assetBundleName;
            }
        }

        /// <summary>
        /// Image, atlas and json names are set only for idol entries.
        /// </summary>
        public string ImageName
        {
            get
            {
                return _imageName;
            }
        }

        public string AtlasName
        {
            get
            {
                return _atlasName;
            }
        }

        public string JsonName
        {
            get
            {
                return _jsonName;
            }
        }
    }
}
