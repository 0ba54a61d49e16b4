/*
 * Wraps one character profile row and reads every field from the stored AppData each time a
 * property is read, with no caching. The image_color field holds JSON text; each color property
 * parses it, picks one named entry and converts its r, g and b values through Util.ConvertColor,
 * returning a fixed fallback color when that entry is absent. The matching have properties report
 * whether an entry exists, so callers can tell a fallback from a color that was actually set.
 */
using UnityEngine;

public class MstCharaProfileData
{
	AppData appData;

	public MstCharaProfileData (AppData appData)
	{
		this.appData = appData;
	}

	public int charaProfileId {
		get { 
			return (int)this.appData["chara_profile_id"]; 
		}
	}

	public int charaType {
		get { 
			return (int)this.appData["chara_type"]; 
		}
	}

	public string name {
		get { 
			return (string)this.appData["name"]; 
		}
	}

	public string firstName {
		get { 
			return (string)this.appData["first_name"]; 
		}
	}

	public string familyName {
		get { 
			return (string)this.appData["family_name"]; 
		}
	}

	public string age {
		get { 
			return (string)this.appData["age"]; 
		}
	}

	public string birthday {
		get { 
			return (string)this.appData["birthday"]; 
		}
	}

	public int teamId {
		get { 
			return (int)this.appData["team_id"]; 
		}
	}

	public string hometown {
		get { 
			return (string)this.appData["hometown"]; 
		}
	}

	public string height {
		get { 
			return (string)this.appData["height"]; 
		}
	}

	public string weight {
		get { 
			return (string)this.appData["weight"]; 
		}
	}

	public string bloodType {
		get { 
			return (string)this.appData["blood_type"]; 
		}
	}

	public string shoeSize {
		get { 
			return (string)this.appData["shoe_size"]; 
		}
	}

	public string profileText {
		get { 
			return (string)this.appData["profile_text"]; 
		}
	}

	public string favorite_color {
		get { 
			return (string)this.appData["favorite_color"]; 
		}
	}

	public int symbolId {
		get { 
			return (int)this.appData["symbol_id"]; 
		}
	}

	public string generalParam {
		get { 
			return (string)this.appData["general_param"]; 
		}
	}

	public string voiceActor {
		get { 
			return (string)this.appData["voice_actor"]; 
		}
	}

	public int profileGalleryConditionId {
		get { 
			return (int)this.appData["profile_gallery_condition_id"]; 
		}
	}
	
	/// <summary>
	/// Deserializes image_color anew on each access; for a null or empty string TreeData.Map is
	/// returned without parsing. The color getters below call this twice per read, so the JSON is
	/// parsed twice.
	/// </summary>
	public AppData imageColorData
	{
		get { 
			var imageColorJson = (string)this.appData["image_color"]; 	
			AppData returnData = TreeData.Map;
			if(!string.IsNullOrEmpty(imageColorJson)){
				returnData = MiniJsonData.Deserialize(imageColorJson);
			}
			return returnData;
		}
	}
	
	/// <summary>
	/// Fallbacks differ per entry: main is grey, sub is black, and point, note_line and gallery are
	/// white.
	/// </summary>
	public Color mainCol{
		get {
			if(!imageColorData.ContainsKey("main")){
				return Color.grey;
			}
			AppData mainData = imageColorData["main"];
			return Util.ConvertColor((int)mainData["r"],(int)mainData["g"],(int)mainData["b"]);
		}
	}

	public bool haveMainColor{
		get {
			return imageColorData.ContainsKey("main");
		}
	}
	
	public Color subCol{
		get{
			if(!imageColorData.ContainsKey("sub")){
				return Color.black;
			}
			AppData subData = imageColorData["sub"];
			return Util.ConvertColor((int)subData["r"],(int)subData["g"],(int)subData["b"]);
		}
	}

	public bool haveSubColor{
		get {
			return imageColorData.ContainsKey("sub");
		}
	}

	public Color pointCol {
		get {
			if(!imageColorData.ContainsKey("point")){
				return Color.white;
			}
			AppData pointData = imageColorData["point"];

			return Util.ConvertColor((int)pointData["r"],(int)pointData["g"],(int)pointData["b"]);
		}
	}

	public bool havePointColor{
		get {
			return imageColorData.ContainsKey("point");
		}
	}
	
	
	public Color noteLineCol{
		get {
			if(!imageColorData.ContainsKey("note_line")){
				return Color.white;
			}
			AppData noteLineData = imageColorData["note_line"];
			// Only note_line carries alpha, read as a percentage: a of 100 gives 255f, 50 gives
			// 127.5f.
			return Util.ConvertColor((int)noteLineData["r"],(int)noteLineData["g"],(int)noteLineData["b"], (255f * ((int)noteLineData["a"] * 0.01f)));
		}
	}

	public Color galleryCol{
		get{
			if(!imageColorData.ContainsKey("gallery")){
				return Color.white;
			}
			AppData galleryData = imageColorData["gallery"];
			return Util.ConvertColor((int)galleryData["r"],(int)galleryData["g"],(int)galleryData["b"]);
		}
	}

	/// <summary>
	/// キャラタイプを条件で使用します。
	/// </summary>
	/// <returns><c>true</c>, if the chara type matches, <c>false</c> otherwise.</returns>
	/// <param name="charaType">Chara type.</param>
	public bool CheckCharaType(APP_DEFINE.CARD.CHARA_TYPE charaType) {
		// Compares the raw chara_type integer with the enum's numeric value, so both must use the
		// same codes.
		return (this.charaType == (int)charaType);
	} 

}
