/// <summary>
/// Options for the chapter-select panel. The AppData constructor copies an optional "part_id" int
/// and an optional "api_result" into the option. The overrides set the CHAPTER_SELECT id and take
/// the title from the panel name table by that id. The panel hides its back button, can be closed,
/// and can be returned to from the file download screen.
/// </summary>
public class ChapterSelectPanelDisplayOption : PanelDisplayOption
{
    public int partId;

    // ==============================

    public ChapterSelectPanelDisplayOption()
    {
    }

    public ChapterSelectPanelDisplayOption(AppData param) : base(param)
    {
        // A missing key leaves partId at 0, which is also what the parameterless constructor
        // gives; when present, the value must cast to int.
        if (param.ContainsKey("part_id"))
        {
            partId = (int)param["part_id"];
        }

        if (param.ContainsKey("api_result"))
        {
            ApiResult = param["api_result"];
        }
    }

    #region プロパティ

    public AppData ApiResult { get; private set; }

    #endregion プロパティ

    #region デフォルト項目

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get
        {
            return APP_DEFINE.PANEL_ID.CHAPTER_SELECT;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    // 戻るボタンの表示制御
    public override bool ActiveBackButton
    {
        get
        {
            return false;
        }
    }

    // ファイルダウンロード画面からもどれるようにしておく
    public override bool CanBackFromFileDownload
    {
        get
        {
            return true;
        }
    }

    // ×ボタンを押した際の動作。falseならインタラクション無効。
    // ※バックボタンでの動作を無効にしているわけではないので注意。
    public override bool IsClosable
    {
        get
        {
            return true;
        }
    }

    #endregion デフォルト項目
}
