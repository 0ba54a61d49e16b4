/*
 * Creates one ResultItemDataView per unit of each dropped item and lays them out. The
 * nothing-dropped object is shown only when the item list is empty. The views are then revealed
 * one every 0.5 s before the end action runs. InitGetItem sets isCreate, which DisplayResultPage1
 * checks so the sequence starts at most once. SkipGetItem makes all remaining views appear at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayResultGetItem : ContentsBehaviour {
    
    public UIGrid getCardParent;
    public GameObject nothingDropObject;
    
    private bool isSkip;
    
    public bool isCreate {get; private set;}
    


    
    public void InitGetItem(PlayResultApiData resultData, System.Action endAction)
    {
        isCreate = true;
        StartCoroutine(DispGetCard(resultData, endAction));
    }
    
    public void SkipGetItem()
    {
        isSkip = true;
    }
    
    IEnumerator DispGetCard(PlayResultApiData resultData, System.Action endAction)
    {
        List<ResultItemDataView> itemViewList = new List<ResultItemDataView>();
        foreach (var item in resultData.itemDataList)
        {
            // An item with quantity 3 yields three views, all named after the same itemId. The
            // coroutine yields one frame per item entry.
            for (int i = 0; i < item.itemQuantity; i++)
            {
                ResultItemDataView itemView = PrefabBehaviour.Load<ResultItemDataView>(
                    PREFAB_PATH.PARTS.LIVE.GET_ITEM_DATA_VIEW,
                    getCardParent.transform,
                    item.itemId.ToString()
                );
                itemView.SetItemLabel(item);
                itemViewList.Add(itemView);
            }
            yield return null;
        }

        getCardParent.Reposition();
        UtilComponent.SetActive(nothingDropObject, resultData.itemDataList.Count == 0);
        
        yield return null;
        
        float waitTime = 0.5f;
        foreach (var itemView in itemViewList)
        {
            float nowTime = 0.0f;
            while (nowTime < waitTime)
            {
                yield return null;
                
                nowTime += Time.deltaTime;
                
                if (isSkip)
                {
                    // Once skipped, waitTime stays 0, so this loop exits and every later view
                    // skips the wait entirely, appearing in the same frame.
                    waitTime = 0.0f;
                }
            }
            itemView.ViewWillApper();
        }
        
        if (endAction != null)
        {
            endAction();
        }
    }
}
