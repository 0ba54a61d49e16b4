/*
 * Shows one character's profile page: title labels, profile fields, portrait and background,
 * tinted in the character's gallery colour. The character comes from the panel's display option.
 * Preparation queues the gallery CPK for download. Instantiation binds it and fills the view in
 * the bind callback before reporting the panel as instantiated. A memo area opens and closes with
 * a scale tween; PushMemo starts it and MemoAnimationEnd finishes it.
 */
using UnityEngine;
using System.Linq;

public class GalleryProfileContentPanelController : PanelController
{
	[SerializeField]
	public GameImageView actorImageView;
	[SerializeField]
	public GameImageView backgroundImageView;
	[SerializeField]
	public TweenScale memoScale;
	[SerializeField]
	public UILabel charaName;
	[SerializeField]
	public UILabel charaHeight;
	[SerializeField]
	public UILabel charaAge;
	[SerializeField]
	public UILabel charaBirthDay;
	[SerializeField]
	public UILabel charaText;

	[SerializeField]
	public UISprite[] mainColorTexture;

	[SerializeField]
	public UILabel lblNameTitle;

	[SerializeField]
	public UILabel lblHeightTitle;

	[SerializeField]
	public UILabel lblAgeTitle;

	[SerializeField]
	public UILabel lblBirthTitle;

	/// <summary>
	/// Display option passed in when this panel is opened; its charaProfileId selects the master
	/// profile.
	/// </summary>
	private GalleryProfileContentPanelDisplayOption DispOpt{ get { return (panelDispOpt as GalleryProfileContentPanelDisplayOption); } }
	/// <summary>
	/// Set while the memo tween runs, so PushMemo ignores presses until MemoAnimationEnd clears it.
	/// </summary>
	private bool scallAnimationFlg = false;
	private bool isMemoOpen = false;
	/// <summary>
	/// Scale of the open memo; closed is zero scale.
	/// </summary>
	private readonly Vector3 memoOpenRange = new Vector3(1f, 1.2f, 0f);

	protected override void ViewActionPrep()
	{
		PreDownloader.AddCpk(APP_DEFINE.GALLERY.read_cpk, CriFileManager.BIND_TYPE.TEMP);
		ViewPreped();
	}

	/// <summary>シーン切り替え時にパネルを生成しているとき</summary>
	protected override void ViewActionInstantiate()
	{
		AppMgrs.fileCri.BindCpk(APP_DEFINE.GALLERY.read_cpk, ()=>{
			// Init runs only once the CPK is bound, so the images it loads can be read from it.
			this.Init();
		}, null, CriFileManager.BIND_TYPE.TEMP);
	}

	private void Init()
	{
		UtilComponent.SetLabel(lblNameTitle, MST_MESSAGE.PROFILE_GALLERY.NAME);
		UtilComponent.SetLabel(lblHeightTitle, MST_MESSAGE.PROFILE_GALLERY.HEIGHT);
		UtilComponent.SetLabel(lblAgeTitle, MST_MESSAGE.PROFILE_GALLERY.AGE);
		UtilComponent.SetLabel(lblBirthTitle, MST_MESSAGE.PROFILE_GALLERY.BIRTH);

		MstCharaProfileData c = Cache.mst.charaProfile[DispOpt.charaProfileId];
		for (int i = 0; i < mainColorTexture.Length; i++) {
			var col = c.galleryCol;
			// Only the colour channels are replaced; each sprite keeps its own alpha.
			mainColorTexture[i].color = new Color(col.r, col.g, col.b, mainColorTexture[i].color.a);
		}
		// The memo text stays hidden until the memo has finished opening.
		charaText.gameObject.SetActive(false);

		UtilComponent.SetLabel(charaName, c.name);
		UtilComponent.SetLabel(charaHeight, c.height);
		UtilComponent.SetLabel(charaAge, c.age);
		UtilComponent.SetLabel(charaBirthDay, c.birthday);
		UtilComponent.SetLabel(charaText, c.profileText);

		actorImageView.LoadProfileImage(DispOpt.charaProfileId);
		backgroundImageView.LoadImage(DispOpt.charaProfileId);

		ViewInstantiated();
	}

	public void PushMemo()
	{
		if (scallAnimationFlg) {
			return;
		}
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		scallAnimationFlg = true;
		// Opening grows the memo from zero to memoOpenRange. Closing shrinks it back and hides the
		// text at once, before the tween.
		if (!isMemoOpen) {
			memoScale.to = memoOpenRange;
			memoScale.from = Vector3.zero;
		} else{
			memoScale.to = Vector3.zero;
			memoScale.from = memoOpenRange;
			this.charaText.gameObject.SetActive(false);
		}
		isMemoOpen = !isMemoOpen;

		// Restarts the memo's scale tween with a 0.2-second duration.
		UITweener.Begin<TweenScale>(memoScale.gameObject, 0.2f);
	}

	public void MemoAnimationEnd()
	{
		scallAnimationFlg = false;
		// The text is shown only if the tween that just ended was an opening one.
		this.charaText.gameObject.SetActive(isMemoOpen);
	}
}
