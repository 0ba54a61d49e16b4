using UnityEngine;

/// <summary>
/// シーンマネージャー: モーダル(ModalController)の表示と、ページIDを使う遷移指示.
/// 通常モーダルは modalMgr、システムモーダルは sysModalMgr に表示する.
/// </summary>
public partial class SceneMonoManager
{
	/// <summary>
	/// ページ遷移先指示.
	/// ページはIDから(パラメータなしで)作る.
	/// </summary>
	/// <param name="pageId">ページID</param>
	/// <param name="panelOption">パネルオプション</param>
	public void Next(APP_DEFINE.PAGE_ID pageId, PanelDisplayOption panelOption, bool fade = true)
	{
		AppMgrs.page.Next(AppDisplayOptions.GetPageDisplayOption(pageId, (string)null), panelOption, fade);
	}

	/// <summary>
	/// ページ・パネル遷移先指示(パネルのパラメータなし).
	/// </summary>
	public void Next(APP_DEFINE.PAGE_ID pageId, string pageParameter, APP_DEFINE.PANEL_ID panelId)
	{
		AppMgrs.page.Next(pageId, pageParameter, panelId, null);
	}

	/// <summary>
	/// ページ遷移先指示(パネルひとつ).
	/// </summary>
	public void NextMulti(PageDisplayOption pageOption, PanelDisplayOption panelOption, bool fade = true)
	{
		AppMgrs.page.NextMulti(pageOption, new PanelDisplayOption[] { panelOption }, fade);
	}

	/// <summary>
	/// モーダルを表示する.
	/// プレハブは modalDisplayOption.prefabPath から読み込む.
	/// </summary>
	/// <param name="modalDisplayOption">モーダルの表示オプション.</param>
	/// <param name="isSystemModal">システムモーダルの場合はtrue、通常モーダルはfalseを指定する.</param>
	/// <param name="activeShadow">影を表示するか.</param>
	public void ShowModal(ModalDisplayOption modalDisplayOption, bool isSystemModal = false, bool activeShadow = true)
	{
		ShowModalWithPrefab(modalDisplayOption, (ModalController)null, isSystemModal, activeShadow);
	}

	/// <summary>
	/// 指定したプレハブでモーダルを表示する.
	/// </summary>
	/// <param name="modalDisplayOption">モーダルの表示オプション.</param>
	/// <param name="modalPrefab">モーダルのプレハブ(null なら prefabPath から読み込む).</param>
	/// <param name="isSystemModal">システムモーダルの場合はtrue、通常モーダルはfalseを指定する.</param>
	/// <param name="activeShadow">影を表示するか.</param>
	public void ShowModalWithPrefab(ModalDisplayOption modalDisplayOption, ModalController modalPrefab, bool isSystemModal = false, bool activeShadow = true)
	{
		if (null == modalDisplayOption)
		{
			return;
		}
		modalDisplayOption.IsSystemModal = isSystemModal;
		ModalMonoManager modalMonoManager = isSystemModal ? this.sysModalMgr : this.modalMgr;
		StartCoroutine(modalMonoManager.ShowModalCoroutine(modalDisplayOption, modalPrefab, activeShadow));
	}

	/// <summary>
	/// アセットバンドルのプレハブでモーダルを表示する.
	/// </summary>
	/// <param name="modalDisplayOption">モーダルの表示オプション.</param>
	/// <param name="bundleName">アセットバンドル名.</param>
	/// <param name="prefabName">プレハブ名.</param>
	/// <param name="isSystemModal">システムモーダルの場合はtrue、通常モーダルはfalseを指定する.</param>
	/// <param name="activeShadow">影を表示するか.</param>
	public void ShowModalWithPrefab(ModalDisplayOption modalDisplayOption, string bundleName, string prefabName, bool isSystemModal = false, bool activeShadow = true)
	{
		AppMgrs.assettBndle.LoadPrefab(bundleName, prefabName, (GameObject prefab) =>
		{
			if (null == prefab)
			{
				return;
			}
			ShowModalWithPrefab(modalDisplayOption, prefab.GetComponent<ModalController>(), isSystemModal, activeShadow);
		});
	}
}
