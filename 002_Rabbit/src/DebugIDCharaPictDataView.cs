/*
 * Debug指定charaImageView
 */
public class DebugIDCharaPictDataView : BaseDataView
{
	// プロパティ -------------------------
	// UI ------------------------ 
    public GameImageView charaIdImage;
    public GameImageView charaCardImage_M;
    public GameImageView charaCardImage_L;
    public GameImageView charaMusicImage;
    public GameImageView charaIconImage;


	// メソッド -------------------------

	/**
	 * 初期化
	 */
	public void Init(int charaId)
	{
        // The same chara id goes to all five image views; which picture each one loads for that id
        // depends on LoadCharaImage and that view's own setup.
        charaIdImage.LoadCharaImage(charaId);
        charaCardImage_M.LoadCharaImage(charaId);
        charaCardImage_L.LoadCharaImage(charaId);
        charaMusicImage.LoadCharaImage(charaId);
        charaIconImage.LoadCharaImage(charaId);
    }
}
