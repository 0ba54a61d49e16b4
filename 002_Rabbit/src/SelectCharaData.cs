/// <summary>
/// Wraps one entry of a character selection list, either a user's character card or a stack of
/// pudding items, behind one set of properties. Each constructor fixes the type, and every property
/// switches on it to read either the card's master data or the item's data. An item entry stands
/// for its whole stock, so the exp, add value and price values are multiplied by the stock count,
/// while rarity, name and attribute are not.
/// </summary>
public class SelectCharaData
{
	// ユーザキャラ
	private UserCharaData _userCharaData;

	// プディングアイテム
	private MstPuddingItemData _puddingItemData;

	// プディングアイテムの時にいくつ持っているか
	private int _stockCount;

	// 種類
	private APP_DEFINE.CARD.CHARA_LIST_TYPE _type;

	// ユーザキャラ
	public SelectCharaData(UserCharaData userCharaData) {
		// Only the card fields are set; the item fields stay null and 0, and no getter reads them
		// for a card.
		_userCharaData = userCharaData;
		_type = APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD;
	}

	// プディングアイテム
	public SelectCharaData(MstPuddingItemData puddingItemData, int count) {
		// count is the number held and scales the exp and price getters below; with a count of 0
		// those getters return 0.
		_puddingItemData = puddingItemData;
		_stockCount = count;
		_type = APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM;
	}

	// ユーザキャラ
	public UserCharaData UserCharaData { get { return _userCharaData; } }

	// プディングアイテムデータ
	public MstPuddingItemData PuddingItemData { get { return _puddingItemData; } }

	// プディングアイテムの時にいくつ持っているか
	public int StockCount { get { return _stockCount; } }

	// 種類
	public APP_DEFINE.CARD.CHARA_LIST_TYPE Type { get { return _type; } }

	// レアリティID
	public int RareId {
		get {
			int rareId = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				// A card built from null user data throws here when the property is read.
				rareId = _userCharaData.mstChara.rareId;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				rareId = _puddingItemData.RareId;
				break;
			}
			return rareId;
		}
	}

	// レアリティマスターデータ
	public MstCharaRareData MstCharaRareData {
		get {
			MstCharaRareData data = null;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				data = _userCharaData.mstCharaRare;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				data = _puddingItemData.MstCharaRare;
				break;
			}
			return data;
		}
	}

	// レアリティ経験値
	public int RareExp {
		get {
			int exp = 0;
			// The rarity master comes through MstCharaRareData. A card uses its rareExp once,
			// while an item multiplies it: rareExp 50 with 3 held gives 150.
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				exp = this.MstCharaRareData.rareExp;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				exp = this.MstCharaRareData.rareExp * _stockCount;
				break;
			}
			return exp;
		}
	}

	// レアリティ経験値倍率
	public int RareExpAddValue {
		get {
			int value = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				value = this.MstCharaRareData.rareExpAddValue;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				value = this.MstCharaRareData.rareExpAddValue * _stockCount;
				break;
			}
			return value;
		}
	}

	// レアリティ経験値の素材の値段
	public int RareExpMaterialPrice {
		get {
			int rareExpMaterialPrice = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				rareExpMaterialPrice = this.MstCharaRareData.rareExpMaterialPrice;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				rareExpMaterialPrice = this.MstCharaRareData.rareExpMaterialPrice * _stockCount;
				break;
			}
			return rareExpMaterialPrice;
		}
	}

	// 名前
	public string Name {
		get {
			// Both constructors set one of the two types handled below, so a name source is always
			// chosen.
			string name = string.Empty;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				name = _userCharaData.mstChara.name;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				name = _puddingItemData.Name;
				break;
			}
			return name;
		}
	}

	// 強化経験値
	public int PowerupExp {
		get {
			int powerupExp = 0;
			// A card gives its master's powerupExp as it is; an item gives its per-item exp times
			// the stock, so 100 exp with 5 held gives 500.
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				powerupExp = _userCharaData.mstChara.powerupExp;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				powerupExp = _puddingItemData.PowerupExp * _stockCount;
				break;
			}
			return powerupExp;
		}
	}

	// 強化経験値の素材の値段
	public int PowerupMaterialPrice {
		get {
			int materialPrice = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				materialPrice = _userCharaData.mstChara.powerupMaterialPrice;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				materialPrice = _puddingItemData.PowerupMaterialPrice * _stockCount;
				break;
			}
			return materialPrice;
		}
	}

	// スキル強化経験値
	public int PowerupSkillExp {
		get {
			int powerupSkillExp = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				powerupSkillExp = _userCharaData.mstChara.powerupSkillExp;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				powerupSkillExp = _puddingItemData.PowerupSkillExp * _stockCount;
				break;
			}
			return powerupSkillExp;
		}
	}

	// 属性（メイン）
	public int MainAttributeId {
		get {
			int mainAttributeId = 0;
			switch(_type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				mainAttributeId = _userCharaData.mstChara.mainAttributeId;
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				mainAttributeId = _puddingItemData.MainAttributeId;
				break;
			}
			return mainAttributeId;
		}
	}
}
