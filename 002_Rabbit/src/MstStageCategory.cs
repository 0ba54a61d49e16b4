/// <summary>
/// Stage category master row; the constructor copies category_id, name and sort once, and they
/// cannot be set from outside afterward.
/// </summary>
public class MstStageCategory {
	//-----
	public MstStageCategory(AppData appData){
		this.appData = appData;

		categoryId = (int)this.appData["category_id"];
		name = (string)this.appData["name"];
		sort = (int)this.appData["sort"];
	}

	//-----
	public AppData appData {
		get;
		private set;
	}

	//-----
	public int	categoryId {
		get; private set;
	}

	public string	name {
		get; private set;
	}

	public int	sort {
		get; private set;
	}
}
