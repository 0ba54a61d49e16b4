
/// <summary>
/// Wraps one character's raw AppData and exposes its fields as virtual properties that read appData
/// on each access, so later changes to the wrapped record show up at once. Derived values come from
/// the master character found by chara_id: skills at the stored skill levels, rarity, profile and
/// style data. Other values come from the user cache: ownership, home setting, event decks and
/// trust through the character's style. Subclasses can override any virtual member.
/// </summary>
public class UserCharaData
{
	public UserCharaData( AppData appData )
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	/// <summary>
	/// 自分のキャラ個体かどうか
	/// </summary>
	public virtual bool isOwnUserChara
	{
		// True only when user_id equals the logged-in user's id in Cache.user.param.
		get { return userId == Cache.user.param.userId; }
	}

	public virtual string charaUniqueId
	{
		get { return ( string ) appData[ "chara_unique_id" ]; }
	}

	public virtual string userId
	{
		get { return ( string ) appData[ "user_id" ]; }
	}

	public virtual int charaId
	{
		get { return ( int ) appData[ "chara_id" ]; }
	}

	public virtual int lv
	{
		get { return ( int ) appData[ "lv" ]; }
	}

	public virtual int exp
	{
		get { return ( int ) appData[ "exp" ]; }
	}

	public virtual int trust
	{
		get { return GetUserCharaTrust(); }
	}

	public virtual bool newFlg
	{
		get { return IsNew(); }
	}

	// スキルレベル系
	public virtual int centerSkillLv
	{
		get { return ( int ) appData[ "center_skill_lv" ]; }
	}

	public virtual int centerSkillExp
	{
		get { return ( int ) appData[ "center_skill_exp" ]; }
	}

	public string centerSkillName { get { return mstChara.GetSkillName( centerSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_CENTER ); } }
	public string centerSkillComment { get { return mstChara.GetSkillComment( centerSkill ); } }

	public virtual int appealSkillLv
	{
		get { return ( int ) appData[ "appeal_skill_lv" ]; }
	}

	public virtual int appealSkillExp
	{
		get { return ( int ) appData[ "appeal_skill_exp" ]; }
	}

	public string appealSkillName { get { return mstChara.GetSkillName( appealSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_NORMAL ); } }
	public string appealSkillComment { get { return mstChara.GetSkillComment( appealSkill ); } }

	// カラー系
	public virtual int redValue
	{
		get { return ( int ) appData[ "red_value" ]; }
	}

	public virtual int greenValue
	{
		get { return ( int ) appData[ "green_value" ]; }
	}

	public virtual int blueValue
	{
		get { return ( int ) appData[ "blue_value" ]; }
	}

	public virtual bool isLock
	{
		// Only a value of exactly 1 counts as locked; any other value reads as unlocked.
		get { return ( ( int ) appData[ "lock_flg" ] == 1 ) ? true : false; }
	}

	public virtual string deckNo
	{
		get { return ( string ) appData[ "deck_no" ]; }
	}

	public virtual bool isDeck
	{
		// deck_no is a string, and "-1" marks a character that is in no deck; any other value
		// counts as in a deck.
		get { return ( deckNo != "-1" ) ? true : false; }
	}

	public virtual bool isEventDeck
	{
		// Unlike isDeck, this asks the user cache and does not read deck_no.
		get { return Cache.user.InDeckAll( charaUniqueId ); }
	}

	public virtual int arousalCount
	{
		get { return ( int ) appData[ "arousal_count" ]; }
	}

	public virtual int arousalUrCount
	{
		get { return ( int ) appData[ "arousal_ur_count" ]; }
	}

	public MstCharaData mstChara { get { return Cache.mst.chara[ charaId ]; } }

	public MstSkillData centerSkill { get { return mstChara.GetSkillData( mstChara.centerSkillId, centerSkillLv ); } }

	public MstSkillData appealSkill { get { return mstChara.GetSkillData( mstChara.appealSkillId, appealSkillLv ); } }

	public MstCharaRareData mstCharaRare { get { return mstChara.mstCharaRare; } }

	public MstCharaProfileData mstProfile { get { return mstChara.mstProfile; } }

	public MstCharaStyleData mstCharaStyle { get { return mstChara.mstCharaStyle; } }

	/// <summary>
	/// True when lv has reached or passed the master maxLv; for example, with a maxLv of 80, levels
	/// 80 and 81 both count as max.
	/// </summary>
	public virtual bool isLvMax { get { return ( ( mstChara.maxLv > lv ) ? false : true ); } }

	public virtual bool isSetHome { get { return ( Cache.user.param.favoriteCharaUniqueId == charaUniqueId ) ? true : false; } }

	public virtual bool isStorage { get { return false; } }
	/// <summary>
	/// カラー総合値
	/// </summary>
	public int totalValue { get { return redValue + greenValue + blueValue; } }

	/// <summary>
	/// 秘匿機能の所持判定
	/// </summary>
	public virtual bool isSecret
	{
		// Any positive secret_flg counts, unlike lock_flg, which must equal 1.
		get { return ( int ) appData[ "secret_flg" ] > 0; }
	}

	/// <summary>
	/// メイン属性のを取得
	/// </summary>
	public APP_DEFINE.CARD.ATTRIBUTE GetMainAttribute()
	{
		// The master attribute id is parsed as its numeric string, so an id of 2 maps to the enum
		// member whose value is 2.
		return ( APP_DEFINE.CARD.ATTRIBUTE ) System.Enum.Parse(
			typeof( APP_DEFINE.CARD.ATTRIBUTE ),
			mstChara.mainAttributeId.ToString()
		);
	}

	public int GetUserCharaTrust()
	{
		// Trust belongs to the character style and not to the single character, so characters of
		// the same style share it; a style the user does not have gives 0.
		if( Cache.user.charaStyle.ContainsKey( mstChara.charaStyleId ) )
		{
			return Cache.user.charaStyle[ mstChara.charaStyleId ].trust;
		}
		else
		{
			return 0;
		}
	}

	public bool IsNew()
	{
		// A missing new_flg key reads as not new, and so does any value other than 1.
		return ( appData.ContainsKey( "new_flg" ) == true && ( int ) appData[ "new_flg" ] == 1 );
	}
}
