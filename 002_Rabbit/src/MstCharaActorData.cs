/// <summary>
/// Copies one actor row of AppData into read-only properties when constructed, converting the
/// integer chara_type to ADVENTURE_DEFINE.CHARA_TYPE through UtilComponent.ConvertEnumVaule; the
/// other four values are stored as read.
/// </summary>
public class MstCharaActorData
{
	public MstCharaActorData (AppData appData)
	{
		this.charaActorId = (int)appData ["chara_actor_id"];
		this.charaActorName = (string)appData ["chara_actor_name"];
		this.namePlateId = (int)appData ["name_plate_id"];
		this.charaType = UtilComponent.ConvertEnumVaule<ADVENTURE_DEFINE.CHARA_TYPE>((int)appData ["chara_type"]);
		this.charaProfileId = (int)appData ["chara_profile_id"];
	}

	public int charaActorId {
		get;
		private set;
	}

	public string charaActorName {
		get;
		private set;
	}

	public int namePlateId {
		get;
		private set;
	}

	public ADVENTURE_DEFINE.CHARA_TYPE charaType {
		get;
		private set;
	}

	public int charaProfileId {
		get;
		private set;
	}
}
