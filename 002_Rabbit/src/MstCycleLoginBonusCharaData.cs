/// <summary>
/// Holds one character row for the cycling login bonus: a row id, the cycle_login_bonus_chara_id
/// also carried by MstCycleLoginBonusData, a character profile id, and image, cue name and text
/// strings, all read once in the constructor.
/// </summary>
public class MstCycleLoginBonusCharaData
{
	public MstCycleLoginBonusCharaData(AppData appData)
	{
		this.Id = (int)appData["id"];
		this.CycleLoginBonusCharaId = (int)appData["cycle_login_bonus_chara_id"];
		this.CharaProfileId = (int)appData["chara_profile_id"];
		this.CharaImage = (string)appData["chara_image"];
		this.CueName = (string)appData["cue_name"];
		this.Text = (string)appData["text"];
	}

	public int Id { get; private set; }
	public int CycleLoginBonusCharaId { get; private set; }
	public int CharaProfileId { get; private set; }
	public string CharaImage { get; private set; }
	public string CueName { get; private set; }
	public string Text { get; private set; }
}
