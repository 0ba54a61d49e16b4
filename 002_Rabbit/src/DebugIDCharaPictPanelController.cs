/*
 * Debug panel that shows the images of one character chosen by id. OnSearchButton checks the typed
 * id against the master character cache, clears any earlier result with OnDelete, and then loads a
 * DebugIDCharaPictDataView under viewPanel.
 */
using UnityEngine;

public class DebugIDCharaPictPanelController : PanelController
{
	// プロパティ -------------------------
	// UI -------------------------
    public UnityEngine.Transform viewPanel;
    public UIInput inputSearchCharaId;

	// メソッド -------------------------
    public void OnSearchButton(){
        var charaid = 0;
        // When the label reads NULL the message is shown but the method goes on, so charaid stays
        // 0 and reaches the existence check below.
        if(inputSearchCharaId.label.text == "NULL"){
            ModalDisplayOption nextModalOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
            nextModalOpt.option["message"] = "IDを入力してください！";
            AppMgrs.scene.ShowModal(nextModalOpt);
        }else{
            // int.Parse throws on anything that is not a plain integer.
            charaid = int.Parse(inputSearchCharaId.label.text);
        }
        //キャラクターIDが存在するかをチェック。
        if(!Cache.mst.chara.ContainsKey(charaid)){
            ModalDisplayOption nextModalOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
            nextModalOpt.option["message"] = "入力されたIDは存在しません！";
            AppMgrs.scene.ShowModal(nextModalOpt);
        }else{
            // 既に表示されたものが一つでもあればそれを削除
            OnDelete();
            //ページに表示する
            CharaImageView(charaid);
        }

    }

    public void CharaImageView(int charaId){
        var view = PrefabBehaviour.Load<DebugIDCharaPictDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_PICT,viewPanel.transform);
        view.Init(charaId);
        view.ViewWillApper();
    }

    public void OnDelete(){
        // Removes every child of viewPanel, so only the latest search result stays.
        UtilComponent.DestroyChildren(viewPanel);
    }
}
