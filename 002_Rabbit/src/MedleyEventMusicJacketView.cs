/*
 * Shows a medley stage's music jacket and its green, red and blue marker rates as percentages; the
 * encore badge appears only in the encore variant.
 */
using UnityEngine;

/// <summary>
/// MEDLEYイベント音楽ジャケット表示
/// </summary>
public class MedleyEventMusicJacketView : BaseDataView {

    public GameImageView jacketImage;
    public UILabel lblAttributeGreen;
    public UILabel lblAttributeRed;
    public UILabel lblAttributeBlue;

    public UITexture txEncoer;

    private string labelFormat = "{0}%";


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init ( MstEventStageGroupData musicData ) 
    {
        jacketImage.LoadJacketImage (musicData.music_id);

        // Each rate fills labelFormat, so a rate of 40 reads 40%.
        UtilComponent.SetLabel (lblAttributeGreen, string.Format (labelFormat, musicData.greenMarkerRate));
        UtilComponent.SetLabel (lblAttributeRed, string.Format (labelFormat, musicData.redMarkerRate));
        UtilComponent.SetLabel (lblAttributeBlue, string.Format (labelFormat, musicData.blueMarkerRate));

        UtilComponent.SetActive(txEncoer, false);
    }

    /// <summary>
    /// アンコール用初期化
    /// </summary>
    public void InitEncore (MstEventStageGroupData musicData)
    {
        Init (musicData);
        // Init hides the encore badge, so this call must come after it to show the badge.
        UtilComponent.SetActive(txEncoer, true);
    }
}
