/// <summary>
/// Wraps a login bonus text row, which holds the message and the character actor who says it,
/// matched to bonuses by loginBonusTextId. All values are read from AppData on each access.
/// </summary>
public class MstLoginBonusTextData
{
	public MstLoginBonusTextData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int loginBonusTextId
	{
		get
		{
			return (int)this.appData["login_bonus_text_id"];
		}
	}

	public string text
	{
		get
		{
			return (string)this.appData["text"];
		}
	}

	public int charaActorId
	{
		get
		{
			return (int)this.appData["chara_actor_id"];
		}
	}
}
