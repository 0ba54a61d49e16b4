/// <summary>
/// Copies one rarity row of AppData into read-only properties at construction: the rarity value,
/// center and appeal skill exp, the over-limit count and price, exp and material settings, the name
/// and two scout point values. Several property names differ from their keys, such as
/// rare_center_skill_exp for centerSkillExp and overlimit_price for overLimitPrice, so a new column
/// needs both the key and the property spelled out.
/// </summary>
public class MstCharaRareData
{
	public MstCharaRareData(AppData appData)
	{
		this.rareId = (int)appData ["rare_id"];
		this.rareValue = (int)appData ["rare_value"];
		this.centerSkillExp = (int)appData ["rare_center_skill_exp"];
		this.appealSkillExp = (int) appData ["rare_appeal_skill_exp"];
		this.maxOverLimitCount = (int)appData ["max_over_limit_count"];
		this.rarePrice = (int)appData["rare_price"];
		this.rareExp = (int)appData["rare_exp"];
		this.rareExpAddValue = (int)appData["rare_exp_add_value"];
		this.rareExpMaterialPrice = (int)appData["rare_exp_material_price"];
		this.overLimitPrice = (int)appData["overlimit_price"];
		this.name = (string)appData["name"];
		this.normalScoutPoint = (int)appData["normal_scout_point"];
		this.maxLvScoutPoint = (int)appData["max_lv_scout_point"];
	}

	public AppData appData {
		get;
		private set;
	}
	
	public int rareId {
		get;
		private set;
	}

	public int rareValue {
		get;
		private set;
	}

	public int centerSkillExp {
		get;
		private set;
	}

	public int appealSkillExp {
		get;
		private set;
	}

	public int maxOverLimitCount {
		get;
		private set;
	}

	public int rarePrice {
		get;
		private set;
	}

	public int rareExp {
		get;
		private set;
	}

	public int rareExpAddValue {
		get;
		private set;
	}

	public int rareExpMaterialPrice {
		get;
		private set;
	}

	public int overLimitPrice {
		get;
		private set;
	}

	public string name {
		get;
		private set;
	}

	public int normalScoutPoint {
		get;
		private set;
	}

	public int maxLvScoutPoint {
		get;
		private set;
	}
}
