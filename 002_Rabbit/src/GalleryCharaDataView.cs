/*
 * Gallery card filled from master data. Its own LoadCharaImage override does nothing, so the image
 * loads only when GalleryInit calls the base version directly, which lets the caller skip loading.
 * The sort level, info and id labels and the event skill root are hidden, and detail display is
 * turned off.
 */
using UnityEngine;

/// <summary>
/// カードギャラリー画面用のキャラデータ
/// </summary>
public class GalleryCharaDataView : CharaDataView
{
    [Header("org")]
    public UILabel lblId;
    public GameObject galleryCardBack;
    public GameObject galleryShadow;
    public void GalleryInit(ViewCharaData viewChara, bool isLoadImage = true)
    {
        Init(viewChara);
        if (isLoadImage)
        {
            // Calls the base loader directly, because this class's override is empty.
            base.LoadCharaImage();
        }

        UtilComponent.SetActive(lblSortLv.gameObject, false);
        UtilComponent.SetActive(spInfoFormat.gameObject, false);
        UtilComponent.SetActive(lblInfo.gameObject, false);
        UtilComponent.SetActive(lblId.gameObject, false);
        UtilComponent.SetActive(objEventSkillRoot, false);
        // The gallery card does not open character details.
        isDisplayCharaDetail = false;

        // The id label gets the character id even though it was hidden above.
        UtilComponent.SetLabel(lblId, viewChara.MCharaData.charaId, false);
    }

    /// <summary>
    /// Galleryで上書き
    /// </summary>
    protected override void LoadCharaImage()
    {
        // Do nothing
    }
}
