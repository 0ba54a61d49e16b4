/*
 * Builds image file names from per-type format strings and passes them to the inherited image
 * loader. The public imageType field selects the format. Most loaders fill it with one or two ids,
 * a few use the format as-is, and some methods overwrite imageType before loading, so that change
 * persists for later calls. Only the profile loader asks for a CPK-backed load.
 */
using UnityEngine;
using System;

public class GameImageView : ImageComponent
{	

    /// <summary>
    /// Key into FORMAT_IMAGE_NAMES for every formatted load. Set it before calling a loader, unless
    /// the loader assigns it itself.
    /// </summary>
    public APP_DEFINE.FILE.IMAGE_TYPE imageType;


    /// <summary>
    /// imageTypeに対応する画像を取得する
    /// </summary>
    /// <param name="value"></param>
    public void LoadImage(int value)
    {
        this.LoadImageFomat(value);
    }

    /// <summary>
    /// 称号のロード
    /// </summary>
    /// <param name="titleId"></param>
    public void LoadTitleImage(int titleId)
    {
        this.LoadImageFomat(titleId);
    }


    /// <summary>
    /// キャラクター画像をロードする.
    /// </summary>
    /// <param name="charaId">キャラクターID</param>
    /// <param name="isSecret">シークレット画像かどうか</param>
    public void LoadCharaImage(int charaId, bool isSecret = false)
    {
        // The image type is mapped through ConvertCharaImageType with isSecret, so a secret image
        // may use a different format than imageType names. The configured imageType itself is left
        // unchanged.
        var fileName = String.Format(
                           APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(this.imageType, isSecret)],
                           charaId);
        this.LoadImageName(fileName);
    }

    /// <summary>
    /// キャラスタンプ
    /// </summary>
    /// <param name="stampId"></param>
    public void LoadStampImage(int stampId)
    {
        this.LoadImageFomat(stampId);
    }

    /// <summary>
    /// キャラクターカード画像をロードする.
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="isSecret"></param>
    public void LoadCharaCardImage(int arg1, int arg2, bool isSecret)
    {
        // Same mapping as the single-id character loader, but two ids are formatted and the
        // inherited loader is called directly.
        var fileName = String.Format(
                           APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(this.imageType, isSecret)],
                           arg1, arg2);
        this.LoadImage(fileName);
    }

    /// <summary>
    /// ムービー画像をロードする.
    /// </summary>
    /// <param name="movieId"></param>
    public void LoadMovieImage(int movieId)
    {
        this.LoadImageFomat(movieId);
    }

    /// <summary>
    /// 撮影スポット画像をロードする.
    /// </summary>
    /// <param name="photoId"></param>
    public void LoadPhotoImage(int photoId)
    {
        this.LoadImageFomat(photoId);
    }

    /// <summary>
    /// プロフィール画像をロードする
    /// </summary>
    /// <param name="profileId"></param>
    public void LoadProfileImage(int profileId)
    {
        // The only loader here that passes isCpk as true.
        this.LoadImageFomat(profileId, true);
    }

    /// <summary>
    /// プロフィールのバック画像をチームIDでロードする
    /// </summary>
    /// <param name="teamId"></param>
    public void LoadProfileBackImage(int teamId)
    {
        this.LoadImageFomat(teamId);
    }

    /// <summary>
    /// シング挿絵をロードする
    /// </summary>
    /// <param name="profileId"></param>
    public void LoadSingImage(int profileId)
    {
        this.LoadImageFomat(profileId);
    }


    /// <summary>
    /// パートID、写真ID、IDで画像をロードする
    /// </summary>
    /// <param name="partId"></param>
    /// <param name="photoId"></param>
    /// <param name="id"></param>
    public void LoadStoryPhotoImage(int partId, int photoId, int id)
    {
        // The format must have three placeholders, filled in the order part, photo and id.
        var fileName = String.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[this.imageType], partId, photoId, id);
        this.LoadImage(fileName);
    }


    /// <summary>
    /// ストーリー人物名プレートの画像をロードする.
    /// </summary>
    /// <param name="namePlateId"></param>
    public void LoadStoryNamePlateImage(int namePlateId)
    {
        this.LoadImageFomat(namePlateId);
    }

    /// <summary>
    /// ライバルログイン落書きをロードする
    /// </summary>
    /// <param name="chapterId"></param>
    public void LoadGraffitlImage(int chapterId)
    {
        this.LoadImageFomat(chapterId);
    }

    /// <summary>
    /// みんなで歌おうの楽曲シーンの画像をロードする.
    /// </summary>
    /// <param name="musicSceneId"></param>
    /// <param name="difficult_id"></param>
    public void LoadMusicSceneImage(int musicSceneId, int difficult_id)
    {
        this.LoadImageFomat(musicSceneId, difficult_id);
    }

    /// <summary>
    /// ジャケット小画像
    /// </summary>
    /// <param name="jacketId"></param>
    public void LoadJacketImage(int jacketId)
    {
        this.LoadImageFomat(jacketId);
    }

    /// <summary>
    /// アイテム画像をロードする.
    /// </summary>
    /// <param name="itemId"></param>
    public void LoadItemImage(int itemId)
    {
        this.LoadImageFomat(itemId);
    }

    /// <summary>
    /// ガチャ画像をロードする
    /// </summary>
    /// <param name="id"></param>
    public void LoadGachaImage(int id)
    {
        this.LoadImageFomat(id);
    }

    /// <summary>
    /// attributeId defaults to 0, which is formatted into the second placeholder like any other
    /// value.
    /// </summary>
    public void LoadGachaResultImage(int teamId, int attributeId = 0)
    {
        this.LoadImageFomat(teamId, attributeId);
    }

    /// <summary>
    /// ガチャのボーナスバナー画像をロードする
    /// </summary>
    /// <param name="status"></param>
    /// <param name="gachaGroupId"></param>
    public void LoadGachaBonusBannerImage(APP_DEFINE.GACHA.GACHA_STATUS status, int gachaGroupId)
    {
        // The SET case overwrites imageType, so later calls on this view keep using the bonus
        // banner format until imageType is set again.
        switch (status)
        {
            case APP_DEFINE.GACHA.GACHA_STATUS.SET:
                this.imageType = APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BONUS_MODAL_BANNER;
                this.LoadImageFomat(gachaGroupId);
                break;
            default:
                // Other statuses ignore gachaGroupId and load whatever imageType currently names,
                // without formatting.
                this.LoadImageTypeImage();
                break;
        }
    }

    /// <summary>
    /// バナー画像をロードする.
    /// </summary>
    /// <param name="bannerId"></param>
    public void LoadBannerImage(int bannerId)
    {
        this.LoadImageFomat(bannerId);
    }

    /// <summary>
    /// 背景画像をロードする.
    /// </summary>
    /// <param name="id"></param>
    public void LoadBackGroundImage(int id)
    {
        this.LoadImageFomat(id);
    }

    /// <summary>
    /// チームロゴをロードする.
    /// </summary>
    public void LoadTeamLogoImage(int teamId)
    {
        this.LoadImageFomat(teamId);
    }

    public void LoadSubLoginBonusImage(int subLoginBonusId) {
        this.LoadImageFomat(subLoginBonusId);
    }

	public void LoadGuerrillaImage(int guerrillaImageId){
		this.LoadImageFomat(guerrillaImageId);
	}
    
	public void LoadDiscountIconImage(int discountTypeId){
		this.LoadImageFomat(discountTypeId);
	}


	public void LoadEventGuerrillaImage(int eventId, int imageId = 0){
		this.LoadImageFomat(eventId, imageId);
	}

	/// <summary>
	/// Uses the format string as the file name with no substitution, so it only suits types whose
	/// entry has no placeholders.
	/// </summary>
	public void LoadImageTypeImage() {
        var fileName = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[this.imageType];
        this.LoadImage(fileName);
    }

	/// <summary>
	/// Event items take their file name straight from the event item master's imageUrl. Items and
	/// hall coins switch imageType and go through the item loader. Any other drop type loads
	/// nothing.
	/// </summary>
	public void LoadExchangeItem(APP_DEFINE.DROP_TYPE type, int id){

		switch (type) {
		case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
			var eventItemMaster = Cache.mst.eventItem[id];
			string fileName = eventItemMaster.imageUrl;

			this.LoadImageName(fileName);
			break;
		case APP_DEFINE.DROP_TYPE.ITEM:
			this.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S;
			this.LoadItemImage(id);
			break;
		case APP_DEFINE.DROP_TYPE.HALL_COIN:
			this.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_HALL_COIN;
			this.LoadItemImage(id);
			break;
		}
    }

    /// <summary>
    /// For example, a format of the form "x_{0}" with id 12 yields "x_12". string.Format ignores
    /// unused arguments, but throws FormatException if the format asks for more than are given.
    /// </summary>
    private void LoadImageFomat(int id, bool isCpk = false)
    {
        var fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[this.imageType], id);
        this.LoadImage(fileName, isCpk);
    }

    /// <summary>
    /// Fills placeholders {0} and {1} with id and sub_id respectively.
    /// </summary>
    private void LoadImageFomat(int id, int sub_id, bool isCpk = false)
    {
        var fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[this.imageType], id, sub_id);
        this.LoadImage(fileName, isCpk);
    }

    public void LoadImageName(string fileName, bool isCpk = false)
    {
        this.LoadImage(fileName, isCpk);
    }

    /// <summary>
    /// Applies the same single-id formatting as LoadImageFomat but takes the type as a parameter
    /// and loads nothing, so it needs no view instance.
    /// </summary>
    public static string GetImageFileName(APP_DEFINE.FILE.IMAGE_TYPE imageType, int id)
    {
        return string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType], id);
    }
}
