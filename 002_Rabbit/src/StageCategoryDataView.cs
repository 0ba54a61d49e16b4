/*
 * Represents one category row in stage selection. It shows the category name, and on tap it
 * reports the group id given to Init, which is kept separate from the category data.
 */
using System;
using UnityEngine;

//ステージ選択で使用される行のViewクラス
public class StageCategoryDataView : BaseDataView
{
    public MstStageCategory mStageCategory;

    public UILabel lblCategoryName;     // PrefabLiveStageCategoryCellに配置

    private System.Action<int> tapAction;
    private int targetGroupId;


    public void Init(MstStageCategory mStageCategory, int targetGroupId, Action<int> tapAction)
    {
        this.mStageCategory = mStageCategory;
        this.targetGroupId = targetGroupId;
        this.tapAction = tapAction;

        //カテゴリ名の表示
        UtilComponent.SetLabel(this.lblCategoryName, mStageCategory.name);
    }

    public void OnTapCategory()
    {
        // Passes the stored group id, and does nothing when no action was given.
        if (this.tapAction != null) this.tapAction(this.targetGroupId);
    }
}
