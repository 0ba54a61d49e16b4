using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Cri Audio Binaryファイルのアクセスクラス
/// </summary>
public class CriAcbAccess : ResourceAccess {

    private AppCriAtom.BIND_TYPE    bindType;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path"></param>
    /// <param name="quitAction"></param>
    public CriAcbAccess(string path, System.Action<ResourceAccess, byte[]> successAction, System.Action<Access> quitAction, AppCriAtom.BIND_TYPE bindType = AppCriAtom.BIND_TYPE.NONE)
    {
        this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB, path, false);
        
        // The success callback is kept in resourceSuccessAction.
        resourceSuccessAction = successAction;
        this.AccessQuitAction = quitAction;

        this.bindType = bindType;
    }

    /// <summary>
    /// キャッシュからの読み込みはしない
    /// </summary>
    protected override IEnumerator RecieveEndCoroutine()
    {
        // The sound bank is bound before the base completion step runs.
        Bind();
        yield return AppMgrs.scene.StartCoroutine(base.RecieveEndCoroutine());
    }
    /// <summary>
    /// キャッシュからの読み込みはしない
    /// </summary>
    public override void Read()
    {
        // A cached read binds too, but skips the base completion step.
        Bind();
    }

    // Cri Audio バインドに使用するファイル名と同じにする
    private void Bind() {
        // The resource directory is stripped so the name matches the one used for binding.
        var filePath = FileName.Replace(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB], string.Empty);

        // ローカルファイル判別
        if(!this.IsLocal) {
            // Downloaded files drop the old binding first so the new data replaces it; local files
            // are only added.
            AppMgrs.criAtom.RemoveAcbFile(filePath, bindType);	// DLしてる時は、消して上書き挙げる
        }
        AppMgrs.criAtom.AddAcbFile(filePath, bindType);

        // Datacase を、RepeatAllで演出鳴らしておく
        AppCriAtomSource.RepeatAll();
    }
}
