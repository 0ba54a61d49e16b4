/*
 * Loads and shows the special login animation dialog for one master id. The constructor looks up
 * the master row. Init stores the end action and queues the dialog asset bundle, the character
 * image and, when the row asks for them, the voice and BGM sound banks, then hands the download to
 * the access manager. Once loading ends, the prefab is loaded and the dialog shown; its decide
 * action runs the end action once and hides the dialog.
 */
using System;
using UnityEngine;

public class SpecialLoginBonusManager
{
	
	#region プロパティ
	/// 特別ログインボーナスのマスタ
	private MstSpLoginBonus mstSpLoginBonus;
	/// 特別ログインボーナスID
	private int spLoginBonusId;
	/// 演出終了時のコールバック
	private Action endAction;
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="in_spLobinBonusId">特別ログインのマスタid</param>
	public SpecialLoginBonusManager(int in_spLobinBonusId)
	{
		spLoginBonusId = in_spLobinBonusId;
		mstSpLoginBonus = Cache.mst.SpLoginBonus[in_spLobinBonusId];
	}

	/// <summary>
	/// 特別ログインボーナス演出の処理
	/// </summary>
	/// <param name="in_endAction">演出終了時のコールバック</param>
	public void Init(Action in_endAction, bool showInfo)
	{
        // マスタが見つからなかった場合は何もしない
        if (null == mstSpLoginBonus) { if (null != in_endAction) { in_endAction(); } return; }

        // 演出終了時のコールバック設定
        endAction = in_endAction;

        // アセットパス
        string assetbundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SPECIAL_LOGIN_ANIM_DIALOG, mstSpLoginBonus.AssetBundleId);

        // リソースを読み込みを行う
        ResourceDownLoad downLoader = new ResourceDownLoad((AccessKeeper pAccess) => LoadSpLoginBonusDialog(assetbundleName));
        // 汎用アセットバンドルを取得する
        downLoader.AddUnityAsset(assetbundleName);
        // キャラ画像を読み込む
        downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SPECIAL_LOGIN_ANIM_CHARA], spLoginBonusId));

        // The voice bank is queued only when VoiceFlg is set, the same flag that makes
        // SpecialLoginAnimCallback play a voice.
        if (mstSpLoginBonus.VoiceFlg)
        {
            // 特別ログインボーナスのVoiceを読み込む
            downLoader.AddAcb(APP_DEFINE.FILE.CRI_ACB_SP_LOGIN_ANIM_VOICE, AppCriAtom.BIND_TYPE.TEMP, true);
        }

        if (!string.IsNullOrEmpty(mstSpLoginBonus.BgmName))
        {
            downLoader.AddAcb(APP_DEFINE.FILE.CRI_ACB_SP_LOGIN_ANIM_BGM, AppCriAtom.BIND_TYPE.TEMP, true);
        }

        AppMgrs.access.AccessKeeperSet(downLoader, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
    }

	/// <summary>
	/// dialog呼び出し
	/// </summary>
	private void LoadSpLoginBonusDialog(string fileName)
	{
        AppMgrs.assettBndle.LoadPrefab(fileName, UtilFile.GetPrefabName<SpecialLoginAnimDialog>(), (GameObject prefab) =>
        {
            // 2度おし防止用
            bool once = false;
            // The once flag makes OnHideSpLoginBonusDialog run at most once, even if the decide
            // action fires again.
            DialogManager.Show<SpecialLoginAnimDialog>(prefab: prefab)
                .SetData(spLoginBonusId)
                .SetDecideAction((_) => { if (!once) { once = true; OnHideSpLoginBonusDialog(); } });
        });
    }

  	/// <summary>
  	/// 特別ログインボーナスの終了処理
  	/// </summary>
	private void OnHideSpLoginBonusDialog()
  	{

        // 終了時のコールバックがあれば実行
		if (endAction != null) { endAction(); }

		// Hides through DialogManager after endAction has run.
		DialogManager.Hide();
	}
}
