/*
 * Shows a song's jacket, title and band name. Init stores the song, shows and loads either the
 * color or the gray jacket, and formats the names. The titles go through SetMusicData, which
 * writes to the typing animator when one is assigned and to the plain label otherwise.
 * ActivateDataView starts the title marquee when the view becomes active and resets it otherwise.
 */
using UnityEngine;

// 楽曲情報
public class MusicDataView : BaseDataView
{
    public GameImageView jacketImage;
    public GameImageView grayJacketImage;

    public UILabel musicName;
    public LabelTypingAnimator musicNameTyping;
    public UILabel bandName;
    public LabelTypingAnimator bandNameTyping;

    public LabelMarquee musicNameMarquee;

    // 楽曲選択用パーツでしか使わない
    public ButtonComponent btnComp;

    /// <summary>
    /// Both formats default to the raw name. SetStageNameFormat only affects text written after it
    /// is called, so call it before Init or call SetMusicData again.
    /// </summary>
    private string formatMusicName = "{0}";
    private string formatBandName = "{0}";

    public MstMusicData mstMusicData { get; private set; }

    public void Init(MstMusicData mstMusicData, GameObject caller = null, bool isGrayScale = false)
    {
        this.mstMusicData = mstMusicData;

        this.InitCaller(caller);

        this.SetMusicData();

        // Only one of the two jackets is active, and only that one has its image loaded.
        UtilComponent.SetActive(grayJacketImage, isGrayScale);
        UtilComponent.SetActive(jacketImage, !isGrayScale);

        if(isGrayScale)
        {
            this.LoadGrayJacketImage();
        }
        else
        {
            this.LoadJacketImage();
        }
    }

    public void SetStageNameFormat(string formatMusicName, string formatBandName)
    {
        this.formatMusicName = formatMusicName;
        this.formatBandName = formatBandName;
    }

    void LoadJacketImage()
    {
        if( this.jacketImage == null )
        {
            return;
        }

        this.jacketImage.LoadJacketImage(this.mstMusicData.music_id);
    }

    void LoadGrayJacketImage()
    {
        if( this.grayJacketImage == null )
        {
            return;
        }

        this.grayJacketImage.LoadJacketImage(this.mstMusicData.music_id);
    }

    public void SetMusicData()
    {
        // 名前設定

        if( this.musicNameTyping == null )
        {
            UtilComponent.SetLabel(this.musicName, string.Format(formatMusicName, this.mstMusicData.name));
        }
        else
        {
            this.musicNameTyping.SetLabel(string.Format(formatMusicName, this.mstMusicData.name));
        }

        // Shown when the song's team id is not in the team master data.
        string _teamName = "-----";

        if (Cache.mst.team.ContainsKey(this.mstMusicData.team_id))
        {
            _teamName = Cache.mst.team[this.mstMusicData.team_id].name;
        }

        if( this.bandNameTyping == null )
        {
            UtilComponent.SetLabel(this.bandName, string.Format(formatBandName, _teamName));
        }
        else
        {
            this.bandNameTyping.SetLabel(string.Format(formatBandName, _teamName));
        }

        // Restarts the marquee from its reset position so the new title scrolls from the start.
        if( this.musicNameMarquee != null )
        {
            this.musicNameMarquee.ResetMarquee();
        }
    }

    /// <summary>
    /// アクティブ通知時の楽曲名マーキーの開始・リセット処理
    /// </summary>
    public void ActivateDataView(bool isActive)
    {
        // Views without a marquee ignore activation changes.
        if (this.musicNameMarquee == null) return;

        if (isActive)
        {
            this.musicNameMarquee.StartMarquee();
        }
        else
        {
            this.musicNameMarquee.ResetMarquee();
        }
    }
}
