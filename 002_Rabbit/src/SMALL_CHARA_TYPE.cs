/// <summary>
/// プロフィールのキャラ種別 (MstCharaProfileData.charaType): NORMAL is a main character, whose
/// profile carries its colours.
/// </summary>
public static class SMALL_CHARA_TYPE
{
	public const int NORMAL = (int)APP_DEFINE.CARD.CHARA_TYPE.MAIN;
}
