/*
 * Base for data views: InitBtn wires a button click to a callback that receives this view, and
 * InitCaller sets a one-time guard flag.
 */
using UnityEngine;
using System;


public abstract class BaseDataView : PrefabBehaviour
{

    private bool isSetComponent = false;

    protected BaseDataView()
    {
        //empty
    }

    /// <summary>
    /// コンポーネント取得
    /// </summary>
    private void SetComponent()
    {
        // Only flips the guard flag; later calls return at once.
        if (this.isSetComponent)
        {
            // すでにコンポーネントを取得済みの場合
            return;
        }

        this.isSetComponent = true;
    }
        
    // call caller、コールしたスクリプトから内部コール
    public void InitCaller(GameObject caller)
    {
        SetComponent();
    }

    // btn
    public void InitBtn( ButtonComponent btn, Action<BaseDataView> cb)
    {
        // A null cb is allowed; the click then does nothing.
        btn.BtnInit( ()=>
        {
            if ( cb != null)
            {
                cb(this);
            }
        }, ButtonComponent.Trigger.OnClick);
    }
}
