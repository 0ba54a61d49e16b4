/// <summary>
/// Exposes a friend's main center character through the UserCharaData interface, reading each stat
/// from the FriendParamData passed in, so that it can be shown where an owned character is
/// expected. Every own-user state (lock, deck membership, the new flag, trust) is fixed to false or
/// zero, because the character belongs to someone else.
/// </summary>
public class FriendCharaData : UserCharaData
{
	private FriendParamData friendParamData;

	public override bool isOwnUserChara => false;

	public override string userId => friendParamData.userId;

	public override string charaUniqueId => friendParamData.mainCenterCharaUniqueId;

	public override int charaId => friendParamData.mainCenterCharaId;

	public override int lv => friendParamData.mainCenterCharaLevel;

	/// <summary>
	/// The experience is computed from the level rather than stored: CalculatingFormula.GetNeedExp
	/// is asked for level lv - 1 and one is added to the result.
	/// </summary>
	public override int exp => (int)CalculatingFormula.GetNeedExp(mstChara, lv - 1, double.MinValue) + 1;

	public override int centerSkillLv => (int)friendParamData.mainCenterCharaCenterSkillLv;

	public override int appealSkillLv => (int)friendParamData.mainCenterCharaAppealSkillLv;

	public override int trust => 0;

	public override bool newFlg => false;

	public override int redValue => (int)friendParamData.mainCenterCharaRedValue;

	public override int blueValue => (int)friendParamData.mainCenterCharaBlueValue;

	public override int greenValue => (int)friendParamData.mainCenterCharaGreenValue;

	public override bool isLock => false;

	/// <summary>
	/// The friend's deck number is kept as a number and turned into a string here to match the base
	/// property type.
	/// </summary>
	public override string deckNo => friendParamData.mainDeckNo.ToString();

	public override bool isDeck => false;

	public override bool isEventDeck => false;

	public override int arousalCount => (int)friendParamData.mainCenterCharaArousalCount;

	public override int arousalUrCount => (int)friendParamData.mainCenterCharaArousalUrCount;

	public override bool isSecret => friendParamData.isMainCenterCharaSecret;

	public FriendCharaData(FriendParamData friendParamData)
		: base(friendParamData.appData)
	{
		// Every override reads this field on each access, so changes to the friend data show
		// through at once.
		this.friendParamData = friendParamData;
	}
}
