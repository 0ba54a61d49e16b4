/*
 * Holds one character master row, read eagerly in the constructor into read-only properties, plus
 * ViewCharaData, which pairs such a row with a secret flag. Comma lists become integer lists and
 * brooch JSON becomes BroochApiData objects at construction, while style, rarity, profile and
 * skills are looked up in Cache.mst by id on every access, so those depend on the cache being
 * filled. Skill names and comments fall back to MST_MESSAGE texts when no skill is found, and the
 * overlimit check follows overlimitCharaId links through Cache.mst.chara.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Wraps a character row for a view; IsSecret defaults to false and neither value can change after
/// construction.
/// </summary>
public class ViewCharaData {

	public ViewCharaData(MstCharaData _mCharaData,bool _isSecret = false){ 
		MCharaData = _mCharaData;
		IsSecret = _isSecret;
	}

	public MstCharaData MCharaData{get;private set;}
	public bool IsSecret{get;private set;}
}

public class MstCharaData
{			
	public MstCharaData (AppData appData)
	{
		this.charaId = (int)appData ["chara_id"];
		this.charaProfileId = (int)appData ["chara_profile_id"];
		this.charaStyleId = (int)appData ["chara_style_id"];
		this.rareId = (int)appData ["rare_id"];
		this.name = (string)appData ["name"];
		this.teamId = (int)appData ["team_id"];
		this.labelId = (int)appData ["label_id"];
		this.productionId = (int)appData ["production_id"];
		this.mainAttributeId = (int)appData ["main_attribute_id"];
		this.tag1 = (string)appData ["tag1"];
		this.tag2 = (string)appData ["tag2"];
		this.tag3 = (string)appData ["tag3"];
		this.maxLv = (int)appData ["max_lv"];
		this.maxExp = (int)appData ["max_exp"];
		this.growthType = (int)appData ["growth_type"];
		this.gachaText = (string)appData ["gacha_text"];
		this.startAttributeRedValue = (int)appData ["start_attribute_red_value"];
		this.maxAttributeRedValue = (int)appData ["max_attribute_red_value"];
		this.startAttributeGreenValue = (int)appData ["start_attribute_green_value"];
		this.maxAttributeGreenValue = (int)appData ["max_attribute_green_value"];
		this.startAttributeBlueValue = (int)appData ["start_attribute_blue_value"];
		this.maxAttributeBlueValue = (int)appData ["max_attribute_blue_value"];
		this.centerSkillId = (int)appData ["center_skill_id"];
		this.appealSkillId = (int)appData ["appeal_skill_id"];
		this.salePrice = (int)appData ["sale_price"];
		this.powerupExp = (int)appData ["powerup_exp"];
		this.powerupMaterialPrice = (int)appData ["powerup_material_price"];
		this.powerupSkillExp = (int)appData ["powerup_skill_exp"];
		this.overlimitCharaId = (int)appData ["overlimit_chara_id"];
		this.arousal_material_item_id1 = (int)appData ["arousal_material_item_id1"];
		this.arousal_material_item_id2 = (int)appData ["arousal_material_item_id2"];
		this.arousal_material_item_id3 = (int)appData ["arousal_material_item_id3"];
		this.materialStorageFlg = (int)appData ["material_storage_flg"];
		// Any positive additional_secret_flg counts as set; zero or negative gives false.
		this.isAdditionalSecret = (int)appData ["additional_secret_flg"] > 0;
		// The key is read twice: first as a string to test for null or empty, then cast to
		// DateTime; a blank value becomes DateTime.MinValue and the DateTime cast is skipped.
		this.charaGalleryOpenDate = !string.IsNullOrEmpty((string)appData ["chara_gallery_open_date"]) ? (DateTime)appData ["chara_gallery_open_date"] : DateTime.MinValue; 
		// Brooch text is JSON parsed by CreateBroochDataList; both voice lists come back empty,
		// never null, when their text is blank.
		this.additionalGachaBrooch = CreateBroochDataList ((string)appData ["additional_gacha_brooch"]);
		this.voiceIds = CreateVoiceList ((string)appData ["voice_ids"]);
		this.gachaVoiceIds = CreateVoiceList ((string)appData ["gacha_voice_ids"]);
	}
		
	public int charaId { get; private set; }

	public int charaProfileId { get; private set; }

	public int charaStyleId { get; private set; }

	public int rareId { get; private set; }

	public string name { get; private set; }

	public int teamId { get; private set; }

	public int labelId { get; private set; }

	public int productionId { get; private set; }

	public int mainAttributeId { get; private set; }

	public string tag1 { get; private set; }

	public string tag2 { get; private set; }

	public string tag3 { get; private set; }

	public int maxLv { get; private set; }

	public int maxExp { get; private set; }

	public int growthType { get; private set; }

	public string gachaText { get; private set; }

	public int startAttributeRedValue { get; private set; }

	public int maxAttributeRedValue { get; private set; }

	public int startAttributeGreenValue { get; private set; }

	public int maxAttributeGreenValue { get; private set; }

	public int startAttributeBlueValue { get; private set; }

	public int maxAttributeBlueValue { get; private set; }

	public int centerSkillId { get; private set; }

	/// <summary>
	/// isCenterSkill is false for ids of zero or below; isAppealSkill uses the same rule.
	/// </summary>
	public bool isCenterSkill{
		get {
			return centerSkillId > 0;
		}
	}

	public int appealSkillId { get; private set; }

	public bool isAppealSkill{
		get {
			return appealSkillId > 0;
		}
	}

	public int salePrice { get; private set; }

	public int powerupExp { get; private set; }

	public int powerupMaterialPrice { get; private set; }

	public int powerupSkillExp { get; private set; }

	public int overlimitCharaId { get; private set; }

	public int arousal_material_item_id1 { get; private set; }

	public int arousal_material_item_id2 { get; private set; }

	public int arousal_material_item_id3 { get; private set; }

	public int materialStorageFlg { get; private set; }

	public bool isAdditionalSecret { get; private set; }

	public DateTime charaGalleryOpenDate { get; private set; }

	/// <summary>
	/// These three properties index Cache.mst on each get instead of storing the result, so they
	/// reflect the cache at the time of the call.
	/// </summary>
	public MstCharaStyleData mstCharaStyle {
		get { 
			return Cache.mst.charaStyle [this.charaStyleId];
		}
	}

	public MstCharaRareData mstCharaRare {
		get {
			return Cache.mst.charaRare [this.rareId];
		}
	}

	public MstCharaProfileData mstProfile {
		get {
			return Cache.mst.charaProfile [this.charaProfileId];
		}
	}

    /// <summary>
    /// Both skills are fetched at level 1 through GetSkillData.
    /// </summary>
    public MstSkillData centerSkill {
	    get {
			return GetSkillData(this.centerSkillId, 1);
	    }
    }	

	public MstSkillData appealSkill {
		get {
			return GetSkillData (this.appealSkillId, 1);
		}
	}

	public List<int> voiceIds{get;private set;}

	public List<int> gachaVoiceIds{get;private set;}

	public List<BroochApiData> additionalGachaBrooch{get;private set;}

	/// <summary>
	/// Name and comment properties pass the fetched skill to GetSkillName or GetSkillComment, which
	/// substitute MST_MESSAGE texts when the skill is null; center and appeal use different
	/// no-skill names.
	/// </summary>
	public string centerSkillName {
		get {
			return GetSkillName (centerSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_CENTER);
		}
	}
	
	public string centerSkillComment {
		get {
			return GetSkillComment(centerSkill);
		}
	}
	
	public string appealSkillName {
		get {
			return GetSkillName (appealSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_NORMAL);
		}
	}
	
	public string appealSkillComment {
		get {
			return GetSkillComment(appealSkill);
		}
	}
	
	/// <summary>
	/// mainAttributeId 1, 2 and 3 map to RED, GREEN and BLUE; any other id, including 0, gives
	/// NONE.
	/// </summary>
	public OtoAttribute.ATTRIB mainOtoAttribute {
		get {
			var attribute = OtoAttribute.ATTRIB.NONE;
			
			switch (this.mainAttributeId) {
				case 1:
					attribute = OtoAttribute.ATTRIB.RED;
					break;
					
				case 2:
					attribute = OtoAttribute.ATTRIB.GREEN;
					break;
					
				case 3:
					attribute = OtoAttribute.ATTRIB.BLUE;
					break;
			}
			
			return attribute;
		}
	}
	
	/// <summary>
	/// Sums only the starting values: red 100, green 200, blue 300 give 600; the max values are not
	/// included.
	/// </summary>
	public int totalAttributeValue {
		get {
			return this.startAttributeRedValue + this.startAttributeGreenValue + this.startAttributeBlueValue;
		}
	}

	/// <summary>
	/// Returns a new empty list for a null or empty string, otherwise a list built from the
	/// Split&lt;int&gt; extension over commas.
	/// </summary>
	private List<int> CreateVoiceList(string voiceIds)
	{
		List<int> resultList = new List<int>();
		if(!string.IsNullOrEmpty(voiceIds)){
			resultList = new List<int>(voiceIds.Split<int>(','));
		}
		return resultList;
	}

	/// <summary>
	/// Blank text yields an empty list; a JSON array gives one BroochApiData per element, a JSON
	/// object one per value with its keys discarded, and any other shape an empty list.
	/// </summary>
	private List<BroochApiData> CreateBroochDataList(string broochData)
	{
		List<BroochApiData> resultList = new List<BroochApiData>();

		if (!string.IsNullOrEmpty (broochData)) {
			AppData appData = MiniJsonData.Deserialize (broochData);

			if (appData.IsArray) {
				foreach (AppData line in appData) {
					BroochApiData _tmpData = new BroochApiData (line);
					resultList.Add (_tmpData);
				}
			} else if (appData.IsMap) {
				foreach (System.Collections.Generic.KeyValuePair<object,object> pair in appData) {
					BroochApiData _tmpData = new BroochApiData (pair.Value as AppData);
					resultList.Add (_tmpData);
				}
			}
		}

		return resultList;
	}
	
	public MstSkillData GetSkillData(int skillId,int skillLv = 1) 
	{
		return Cache.mst.GetSkillData(skillId, skillLv);
	}
	
	public string GetSkillName(MstSkillData skill, string defaultName)
	{
		if (skill != null) {
			return skill.name;
		} else {
			return defaultName;
		}
	}
	
	public string GetSkillComment(MstSkillData skill)
	{
		if (skill != null) {
			return skill.comment;
		} else {
			return MST_MESSAGE.CHARA.CHARA_NO_SKILL_DESCRIPTION;
		}
	}

	public bool isRarityOverUR
	{
		get {
			if (this.rareId > 4)
				return true;
			return false;
		}
	}

	/// <summary>
	/// Follows the overlimitCharaId chain starting with the next character, not this one, and
	/// returns true once a character with rareId above 4 is reached, false once an id is missing
	/// from Cache.mst.chara. Example: this → B (rareId 3) → C (rareId 5) gives true.
	/// </summary>
	public bool IsPossibleOverlimitUr ()
	{
		bool isPossibleYet = false;
		if (Cache.mst.chara.ContainsKey (this.overlimitCharaId))
		{
			isPossibleYet = IsPossibleOverlimitUr (Cache.mst.chara [this.overlimitCharaId]);
		}
		return isPossibleYet;
	}

	/// <summary>
	/// Checks the given character's own rarity first, then recurses into its overlimit target when
	/// that id exists in the cache.
	/// </summary>
	bool IsPossibleOverlimitUr(MstCharaData mCharaData)
	{
		if (mCharaData.isRarityOverUR)
			return true;
		
		bool isPossibleYet = false;
		if (Cache.mst.chara.ContainsKey (mCharaData.overlimitCharaId))
		{
			isPossibleYet = IsPossibleOverlimitUr (Cache.mst.chara [mCharaData.overlimitCharaId]);
		}
		
		return isPossibleYet;
	}
}
