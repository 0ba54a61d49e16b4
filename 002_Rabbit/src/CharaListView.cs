/*
 * List cell that shows either a character card or a pudding item card, or neither when it is a
 * dummy. Each child view is created from its prefab the first time it is needed and reused after
 * that. _type records which child is active so that SetAnimTrigger can send the trigger to the
 * right view.
 */
using System;
using UnityEngine;

public class CharaListView : BaseDataView
{
    private CharaDataView _charaDataView;
    public CharaDataView CharaDataView
    {
        get
        {
            return _charaDataView;
        }
    }
    private PuddingItemDataView _puddingItemDataView;
    public PuddingItemDataView PuddingItemDataView
    {
        get
        {
            return _puddingItemDataView;
        }
    }

    APP_DEFINE.CARD.CHARA_LIST_TYPE _type;
    public APP_DEFINE.CARD.CHARA_LIST_TYPE Type
    {
        get
        {
            return _type;
        }
    }

    /// <summary>
    /// Activates the requested child and hides the other, then records the cell type.
    /// </summary>
    public void Init(bool isChara)
    {
        if (isChara)
        {
            // キャラ
            if(_charaDataView == null)
            {
                // Loaded only once and parented under this cell. Later calls reuse the same
                // instance.
                _charaDataView = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, transform, null);
            }
        }
        else
        {
            // プリン
            if(_puddingItemDataView == null)
            {
                _puddingItemDataView = PrefabBehaviour.Load<PuddingItemDataView>(PREFAB_PATH.PARTS.CHARA.PUDDING_ITEM_DATA_VIEW, transform, null);
            }
        }

        // The other child may still be null if it was never loaded.
        UtilComponent.SetActive(_charaDataView, isChara);
        UtilComponent.SetActive(_puddingItemDataView, !isChara);

        _type = isChara ? APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD : APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM;
    }

    public void InitDummy()
    {
        UtilComponent.SetActive(_charaDataView, false);
        UtilComponent.SetActive(_puddingItemDataView, false);

        // A dummy cell hides both children, and SetAnimTrigger then ignores any trigger.
        _type = APP_DEFINE.CARD.CHARA_LIST_TYPE.DUMMY;
    }

    public void SetAnimTrigger(string trigger)
    {
        // For a DUMMY cell no case matches, so the trigger is dropped.
        switch (_type)
        {
            case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
                _charaDataView.animator.SetTrigger(trigger);
                break;
            case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
                _puddingItemDataView.SetAnimTrigger(trigger);
                break;
        }
    }
}
