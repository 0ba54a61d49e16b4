/*
 * Builds and scrolls a run-game stage from CSV map text. Init parses the grid, fills per-type
 * pools of item views, places the first screen of columns and hides the end marker. After that,
 * the panel calls ScrollMap and CheckReadPosition each frame: these move the scroll root left,
 * recycle background tiles, place the column about to appear and pool columns that have passed.
 * Item views move between poolItemDict and dispItemDict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RunGameMapManager : ContentsBehaviour
{
    /// <summary>
    /// Counts cells per group number (cell value / 10, for values 1000–1999); the panel decrements
    /// it on pickups to detect a finished group.
    /// </summary>
    public IDictionary<int, int> ItemGroupDict;

    public GameObject EndObject;

    public bool isEndObjectActive;

    [SerializeField]
    private Transform itemRoot;
    [SerializeField]
    private Transform scrollTrans;
    [SerializeField]
    private List<GameObject> backgroundList;

    private RunGameParameter gameParameter;

    /// <summary>
    /// Scroll x below which the leftmost background tile moves to the right end; it steps down by
    /// backWidth each time.
    /// </summary>
    private int nextScrollRepositionX;
    /// <summary>
    /// Scroll x below which the next column is read; it steps down by gridWidth.
    /// </summary>
    private float nextReadX;

    /// <summary>
    /// Indexed [row, column]; row 0 is the last line of the CSV text and is placed at y 0.
    /// </summary>
    private int[,] stageMapDatas;

    private IDictionary<int, List<RunGameItemView>> poolItemDict;
    /// <summary>
    /// On-screen views, keyed by the column at which PoolMapData returns them: the view's own
    /// column, or for a block bar the column just after the bar ends.
    /// </summary>
    private IDictionary<int, List<RunGameItemView>> dispItemDict;

    /// <summary>
    /// Leftmost live column: CheckReadPosition pools column poolIndex - 1 and reads column
    /// poolIndex + gridX + beforeReadCount.
    /// </summary>
    private int poolIndex;

    private Action<RunGameItemView> collisionCallback;

    /// <summary>
    /// Views per item number for each screen column; CreatePoolItems multiplies these by gridX, so
    /// with gridX 19, item 4 gets 57 views.
    /// </summary>
    private IDictionary<int, int> ITEM_CREATE_COUNT = new Dictionary<int, int>
    { 
        { 1, 2}, // ブロック  
        { 2, 2}, // ゾンビ
        { 3, 2}, // ツノ君
        { 4, 3}, // エリマキミミ
        { 5, 1}, // ジェットモコ
        { 6, 3}, // ジャンプ台
        { 7, 3}, // 間欠泉
        { 8, 3}, // スプーン
        { 9, 3}, // プリン
    };

    private bool isSpMode;

    public bool isInitEnd { get; private set; }

    /// <summary>
    /// As the scroll root moves left, these three checks trip in order: backWidth before the stage
    /// end, at the stage end, and backWidth after it.
    /// </summary>
    public bool isFinishBefore
    {
        get
        {
            return scrollTrans.localPosition.x <= -(this.gameParameter.stageWidth - this.gameParameter.backWidth);
        }
    }

    public bool isStageFinish
    {
        get
        {
            return scrollTrans.localPosition.x <= -this.gameParameter.stageWidth;
        }
    }

    public bool isScrollFinish
    {
        get
        {
            return scrollTrans.localPosition.x <= -(this.gameParameter.stageWidth + this.gameParameter.backWidth);
        }
    }

    public void Init(RunGameParameter gameParameter, string mapData, bool isSpMode, Action<RunGameItemView> collisionCallback)
    {
        isInitEnd = false;
        isEndObjectActive = false;

        this.gameParameter = gameParameter;
        nextScrollRepositionX = -this.gameParameter.backWidth;
        poolIndex = 0;
        nextReadX = scrollTrans.localPosition.x - this.gameParameter.gridWidth;
        this.collisionCallback = collisionCallback;
        this.isSpMode = isSpMode;

        readCsvData(mapData);

        CreatePoolItems();
        CreateFirstItems();
        SetEndObject();

        isInitEnd = false;
    }

    public void CreateFirstItems()
    {
        // Reads one screen of columns plus the look-ahead; CheckReadPosition continues from the
        // next column.
        var count = this.gameParameter.gridX + this.gameParameter.beforeReadCount;

        for(var i = 0; i < count; ++i)
        {
            ReadMapData(i);
        }
    }

    private void CreatePoolItems()
    {
        poolItemDict = new Dictionary<int, List<RunGameItemView>>();
        dispItemDict = new Dictionary<int, List<RunGameItemView>>();

        foreach(var data in ITEM_CREATE_COUNT)
        {
            var itemNo = data.Key;

            var count = data.Value * gameParameter.gridX;

            for(var i = 0; i < count; ++i)
            {
                var itemView = PrefabBehaviour.Load<RunGameItemView>(string.Format(PREFAB_PATH.PARTS.RUN_GAME.ITEM_VIEW, itemNo), itemRoot);

                var itemType = UtilComponent.ConvertEnumVaule<RunGameItemView.RUN_GAME_ITEM_TYPE>(itemNo);
                itemView.SetParameter(itemType, gameParameter.playerName, collisionCallback);

                if(!poolItemDict.ContainsKey(itemNo))
                {
                    poolItemDict.Add(itemNo, new List<RunGameItemView>());
                }
                poolItemDict[itemNo].Add(itemView);
            }
        }
    }

    private void SetEndObject()
    {
        if(EndObject)
        {
            UtilComponent.SetActive(EndObject, false);
            var pos = EndObject.transform.localPosition;
            pos.x = gameParameter.stageWidth + gameParameter.backWidth;
            EndObject.transform.localPosition = pos;
        }
    }

    private void readCsvData(string strStream)
    {
        // Removing empty entries drops the empty pieces left by CRLF pairs and blank lines; on
        // commas, it means an empty cell yields no value.
        const StringSplitOptions cOption = StringSplitOptions.RemoveEmptyEntries;

        var lines = strStream.Split(new char[] { '\r', '\n' }, cOption);
        char[] splitChar = new char[] { ',' };
        var lineLength = lines.Length;

        // Lines are taken from last to first, so row 0 holds the bottom line of the text.
        var curIdx = lineLength - 1;
        var columnLength = 0;

        var readDatas = default(string[,]);

        for(var i = 0; i < lineLength; i++)
        {
            var words = lines[curIdx].Split(splitChar, cOption);

            if(readDatas == null)
            {
                columnLength = words.Length;
                readDatas = new string[lineLength, columnLength];
            }

            for(var c = 0; c < columnLength; ++c)
            {
                readDatas[i, c] = words[c];
            }

            --curIdx;
        }

        ItemGroupDict = new Dictionary<int, int>();

        stageMapDatas = new int[lineLength, columnLength];
        for(var l = 0; l < lineLength; l++)
        {
            for(var w = 0; w < columnLength; w++)
            {
                var mapData = int.Parse(readDatas[l, w]);
                stageMapDatas[l, w] = mapData;

                // Values 1000–1999 carry a group; for example, 1234 is item 4 in group 123 and is
                // counted under key 123.
                if(mapData / 1000 == 1)
                {
                    var groupNo = mapData / 10;
                    if(ItemGroupDict.ContainsKey(groupNo))
                    {
                        ItemGroupDict[groupNo]++;
                    }
                    else
                    {
                        ItemGroupDict.Add(groupNo, 1);
                    }
                }
            }
        }
    }

    public void ScrollMap()
    {
        scrollTrans.AddLocalPositionX(-gameParameter.scrollSpeed * Time.deltaTime);

        if(scrollTrans.localPosition.x < nextScrollRepositionX)
        {
            nextScrollRepositionX -= gameParameter.backWidth;
            // Moves the tile with the smallest x right by backWidth × tile count; for example,
            // with tiles at 0 and 1476, the first moves to 2952 once x drops below -1476.
            backgroundList.FindMin(e => e.transform.localPosition.x).transform.AddLocalPositionX(gameParameter.backWidth * backgroundList.Count);
        }
    }

    public void EndingScroll()
    {
        var pos = scrollTrans.localPosition;
        pos.x -= gameParameter.scrollSpeed * 0.5f * Time.deltaTime;
        scrollTrans.localPosition = pos;
    }

    public void CheckReadPosition()
    {
        if(scrollTrans.localPosition.x > nextReadX)
        {
            return;
        }

        nextReadX -= gameParameter.gridWidth;

        var nextIndex = this.poolIndex + gameParameter.gridX + gameParameter.beforeReadCount;

        ReadMapData(nextIndex);
        // The first call pools column -1, which has no entry, so it returns.
        PoolMapData(this.poolIndex - 1);

        ++this.poolIndex;
    }

    private void ReadMapData(int index)
    {
        var heightCount = this.stageMapDatas.GetLength(0);
        var widthCount = this.stageMapDatas.GetLength(1);

        if(widthCount <= index)
        {
            return;
        }

        for(var h = 0; h < heightCount; ++h)
        {
            var mapData = stageMapDatas[h, index];

            if(mapData == 0)
            {
                continue;
            }

            var itemGroupNo = 0;

            if(mapData / 1000 == 1)
            {
                itemGroupNo = mapData / 10;
                mapData = mapData % 10;
            }

            if(isSpMode)
            {
                var type = UtilComponent.ConvertEnumVaule<RunGameItemView.RUN_GAME_ITEM_TYPE>(mapData);

                if(type == RunGameItemView.RUN_GAME_ITEM_TYPE.SPOONE || type == RunGameItemView.RUN_GAME_ITEM_TYPE.PUDDING)
                {
                    continue;
                }
            }

            var isBlock = mapData == 1;

            // Only the first block of a horizontal run is placed, stretched over the whole run;
            // the later blocks in the run have a bar count of 0.
            if(isBlock && this.GetBarCount(h, index) == 0)
            {
                continue;
            }

            var item = poolItemDict[mapData][0];

            poolItemDict[mapData].Remove(item);

            if(isBlock)
            {
                var barCount = this.GetBarCount(h, index);

                // The bar is keyed by the column after its last block, so it is not pooled until
                // the whole bar has passed.
                if(!dispItemDict.ContainsKey(index + barCount))
                {
                    dispItemDict.Add(index + barCount, new List<RunGameItemView>());
                }
                dispItemDict[index + barCount].Add(item);

                item.collisionComp.SetBarSize(barCount * this.gameParameter.gridWidth);
            }
            else
            {
                if(!dispItemDict.ContainsKey(index))
                {
                    dispItemDict.Add(index, new List<RunGameItemView>());
                }
                dispItemDict[index].Add(item);
            }

            // Position is column × gridWidth across and row × gridHeight up from the bottom row.
            var posX = gameParameter.gridWidth * index;
            var posY = gameParameter.gridHeight * h;

            var pos = new Vector3(posX, posY);

            item.gameObject.transform.localPosition = pos;
            item.ResetParam();

            item.Init(itemGroupNo, mapData);
            item.ViewWillApper();
        }
    }

    /// <summary>
    /// Returns the length of the run of blocks (value 1) starting at this cell, or 0 if the cell is
    /// not a block or continues a run; for example, a row 0 1 1 1 0 gives 3 at column 1 and 0 at
    /// column 2.
    /// </summary>
    private int GetBarCount(int h, int w)
    {
        var data = stageMapDatas[h, w];

        if(data != 1)
        {
            return 0;
        }

        if(0 < w && stageMapDatas[h, w - 1] == 1)
        {
            return 0;
        }

        var tmpW = w + 1;
        var cnt = 1;

        var max = this.stageMapDatas.GetLength(1);

        while(max > tmpW && stageMapDatas[h, tmpW] == 1)
        {
            ++tmpW;
            ++cnt;
        }

        return cnt;
    }

    private void PoolMapData(int index)
    {
        var max = this.stageMapDatas.GetLength(1);

        if(max < index || !dispItemDict.ContainsKey(index))
        {
            return;
        }

        var items = dispItemDict[index];
        var itemsCnt = items.Count;

        for(var i = itemsCnt - 1; i >= 0; --i)
        {
            var type = items[i].itemNo;

            // Group-coded numbers go back to the plain item type's pool, which is the key they
            // were taken from.
            if(type / 1000 == 1)
            {
                type = type % 10;
            }

            poolItemDict[type].Add(items[i]);
            dispItemDict[index].Remove(items[i]);
        }
    }
}
