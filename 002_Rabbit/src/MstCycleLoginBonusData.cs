/// <summary>
/// Maps one login bonus cycle row: its id, a yyyymm string kept unparsed, and the item and
/// character ids that match MstCycleLoginBonusItemData and MstCycleLoginBonusCharaData rows.
/// </summary>
public class MstCycleLoginBonusData
{
	public MstCycleLoginBonusData(AppData appData)
	{
		this.CycleLoginBonusId = (int)appData["cycle_login_bonus_id"];
		this.Yyyymm = (string)appData["yyyymm"];
		this.CycleLoginBonusItemId = (int)appData["cycle_login_bonus_item_id"];
		this.CycleLoginBonusCharaId = (int)appData["cycle_login_bonus_chara_id"];
	}

	public int CycleLoginBonusId { get; private set; }
	public string Yyyymm { get; private set; }
	public int CycleLoginBonusItemId { get; private set; }
	public int CycleLoginBonusCharaId { get; private set; }
}
