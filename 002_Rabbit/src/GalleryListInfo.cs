/// <summary>
/// Pairs a character master record with an index that starts at 0.
/// </summary>
public class GalleryListInfo{
	public int index;
	public MstCharaData CharaData;
	public GalleryListInfo(MstCharaData CharaData){
		this.CharaData = CharaData;
		this.index = 0;
	}

}
