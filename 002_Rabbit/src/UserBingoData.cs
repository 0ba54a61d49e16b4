/*
 * Holds one user's bingo card, built from the card's master data and a server AppData record, and
 * layers server results onto it. The constructor makes one grid per master grid and leaves the
 * line dictionary empty. SetBingoGridStatus, UpdateBingoGridClearPossible and
 * UpdateBingoGridClearNow then mark grids from comma-separated grid numbers. SetBingoListStatus
 * and UpdateBingoListResult fill the lines. SetBingoGridStatus swaps in new grid objects, so if it
 * runs after the two Update calls, any status they set on those grids becomes CLEARD.
 */
using System;
using System.Collections.Generic;

public class UserBingoCardStatusData
{
    public Dictionary<int, UserBingoGridData> userBingoGridData;
    public Dictionary<int, UserBingoListData> userBingoListData;
    /// <summary>
    /// Set to true by UpdateBingoListResult whenever it records a line; nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool isPlayBingoAnimation;

    public UserBingoCardStatusData( MstEventBingoCardData mBingoCardData, AppData cardData, int eventId )
    {
        this.eventId = eventId;
        this.mBingoCardData = mBingoCardData;
        bingoCardId = mBingoCardData.bingoCardId;

        // clear_count is optional and stays 0 when the key is absent; the other keys read below
        // are not checked.
        if ( cardData.ContainsKey( "clear_count" ) )
            clearCount = ( int )cardData[ "clear_count" ];

        cardUniqueId = ( string )cardData[ "card_unique_id" ];
        updateDate = ( DateTime )cardData[ "update_date" ];
        bingoStatus = APP_DEFINE.EVENT.BINGO_STATUS.NONE;
        isClear = ( int )cardData[ "clear_flg" ] != 0;
        maxGridCount = 0;

        userBingoGridData = new Dictionary<int, UserBingoGridData>();
        // Free grids are created already CLEARD and are not counted in maxGridCount, so a card of
        // 9 grids with 1 free one gives maxGridCount 8.
        foreach( var info in Cache.mst.eventBingoGrid [ bingoCardId ] )
        {
            var grid = new UserBingoGridData( info, cardUniqueId, false );
            if( info.achievementType != MST_EVENT_BINGO_GRID_TYPE.EVENT_BINGO_GRID_TYPE_FREE )
                maxGridCount ++;

            userBingoGridData[ info.gridNo ] = grid;
        }

        userBingoListData = new Dictionary<int, UserBingoListData>();
    }

    public int eventId { get; private set; }
    public MstEventBingoCardData mBingoCardData { get; private set; }
    public int bingoCardId { get; private set; }
    public string cardUniqueId { get; private set; }
    public int clearCount { get; private set; }
    public DateTime updateDate { get; private set; }
    public int maxGridCount { get; private set; }
    public bool isClear { get; private set; }
    public APP_DEFINE.EVENT.BINGO_STATUS bingoStatus { get; private set; }

    public void UpdateBingoStatus( APP_DEFINE.EVENT.BINGO_STATUS bingoStatus )
    {
        this.bingoStatus = bingoStatus;
    }

    /// <summary>
    /// 達成済みグリッドのセット
    /// </summary>
    public void SetBingoGridStatus( string clearGridNos )
    {
        if( string.IsNullOrEmpty( clearGridNos ) )
            return;

        // Every token is parsed, so a blank token, as from "3,,5" or a trailing comma, makes
        // int.Parse throw.
        string[] notClearGridNo = clearGridNos.Split( ',' );
        foreach( var item in notClearGridNo )
        {
            var gridNo = int.Parse( item );
            // The new grid starts UNACTIVE and is set to CLEARD; it is stored only if the number
            // is one of the card's master grids, so unknown numbers are dropped.
            var grid = new UserBingoGridData( gridNo );
            grid.UpdaeClearStatus( APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD );
            if( userBingoGridData.ContainsKey( grid.bingoGridNo ) )
                userBingoGridData[ grid.bingoGridNo ] = grid;
        }

        bool isNotNewClear = true;
        // Free grids are CLEARD from construction, so they count toward a full card. isClear
        // becomes true only when every grid is CLEARD, and this method never sets it back to
        // false.
        foreach( var item in userBingoGridData )
        {
            if( item.Value.gridStatus != APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD )
            isNotNewClear = false;
        }

        if( isNotNewClear == true )
        isClear = true;
    }

    /// <summary>
    /// クリア可能グリッドのセット
    /// </summary>
    /// <param name="clearPossibleGridNos">Clear possible grid nos.</param>
    public void UpdateBingoGridClearPossible( string clearPossibleGridNos )
    {
        if( string.IsNullOrEmpty( clearPossibleGridNos ) )
            return;

        string[] notClearGridNo = clearPossibleGridNos.Split( ',' );
        foreach( var item in notClearGridNo )
        {
            var gridNo = int.Parse( item );
            // Here the existing grid object is updated in place, not replaced, and numbers that
            // are not on the card are ignored.
            if( userBingoGridData.ContainsKey( gridNo ) )
                userBingoGridData[ gridNo ].UpdaeClearStatus( APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_POSSIBLE );
        }
    }

    /// <summary>
    /// 今回クリアしたグリッドのセット
    /// </summary>
    /// <param name="clearNowGridNos">Clear now grid nos.</param>
    public void UpdateBingoGridClearNow( string clearNowGridNos )
    {
        if( string.IsNullOrEmpty( clearNowGridNos ) )
            return;

        string[] notClearGridNo = clearNowGridNos.Split( ',' );
        foreach( var item in notClearGridNo )
        {
            var gridNo = int.Parse( item );
            if( userBingoGridData.ContainsKey( gridNo ) )
            {
                // isClear is reset whenever any listed grid exists on the card, even if
                // SetBingoGridStatus set it earlier.
                isClear = false;
                userBingoGridData[ gridNo ].UpdaeClearStatus( APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW );
            }
        }
    }

    /// <summary>
    /// 達成済みビンゴライン一覧のセット
    /// </summary>
    public void SetBingoListStatus( string clearBingoNos )
    {
        if( string.IsNullOrEmpty( clearBingoNos ) )
            return;

        string[] bingoNo = clearBingoNos.Split( ',' );
        foreach( var item in bingoNo )
        {
            var no = int.Parse( item );
            // Lines made this way have status CLEARD but no grid numbers and isLastLine false;
            // UpdateBingoListResult can later overwrite the same key with a full record.
            var bingoList = new UserBingoListData( no );
            userBingoListData[ bingoList.bingoNo ] = bingoList;
        }
    }

    /// <summary>
    /// 結果表示ポップアップ用セット
    /// レスポンスの内容から該当ラインデータを作成・更新する
    /// </summary>
    public void UpdateBingoListResult( AppData appData )
    {
        if( appData == null )
            return;

        // Each entry's value must be an AppData that holds bingo_no and a comma-separated
        // bingo_pattern of grid numbers.
        foreach( KeyValuePair<object, object> item in appData )
        {
            AppData bingoResultData = item.Value as AppData;
            int bingoNo = ( int )bingoResultData[ "bingo_no" ];
            string bingoPattern = ( string )bingoResultData[ "bingo_pattern" ];

            // 該当ラインのデータを作成する
            MstEventBingoListData listData = Cache.mst.eventBingoItemList[ bingoCardId ][ bingoNo ];
            UserBingoListData data = new UserBingoListData( listData, bingoCardId, bingoPattern, APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW );

            // リストに登録(上書き)する
            userBingoListData[ listData.bingoNo ] = data;
            isPlayBingoAnimation = true;
        }
    }
}

/// <summary>
/// One grid cell, keyed by its grid number, with a status that callers change through
/// UpdaeClearStatus.
/// </summary>
public class UserBingoGridData
{
    public UserBingoGridData( int gridNo )
    {
        bingoGridNo = gridNo;
        gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE;
    }

    public UserBingoGridData( MstEventBingoGridData gridData, string cardUniqueId, bool isNewClear )
    {
        bingoGridNo = gridData.gridNo;
        // isNewClear takes priority, so a free grid passed with true becomes CLEAR_NOW and not
        // CLEARD.
        if( isNewClear == true )
            gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW;
        else if( gridData.achievementType == MST_EVENT_BINGO_GRID_TYPE.EVENT_BINGO_GRID_TYPE_FREE )
            gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD;
        else
            gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE;
    }

    public int bingoGridNo { get; private set; }
    public APP_DEFINE.EVENT.BINGO_GRID_STATUS gridStatus { get; private set; }

    public void UpdaeClearStatus( APP_DEFINE.EVENT.BINGO_GRID_STATUS gridStatus )
    {
        this.gridStatus = gridStatus;
    }
}

/// <summary>
/// One bingo line, either a bare cleared line number or a full record holding the grid numbers in
/// its pattern.
/// </summary>
public class UserBingoListData
{
    public UserBingoListData( int bingoNo )
    {
        this.bingoNo = bingoNo;
        listStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD;
    }

    public UserBingoListData( MstEventBingoListData listData, int bingoCardId, string bingoPattern, APP_DEFINE.EVENT.BINGO_GRID_STATUS clearStatus )
    {
        bingoNo = listData.bingoNo;

        // For example, the pattern "1,5,9" gives bingoGridNos {1, 5, 9}; a blank token makes
        // int.Parse throw.
        string[] splitList = bingoPattern.Split( ',' );
        int[] gridNos = new int[ splitList.Length ];
        for( int i = 0; i < gridNos.Length; i ++ )
        {
            gridNos[ i ] = int.Parse( splitList[ i ] );
        }

        bingoGridNos = gridNos;

        int maxLineNo =  Cache.mst.eventBingoItemList[ bingoCardId ].Count;
        isLastLine = ( bingoNo >= maxLineNo );

        listStatus = clearStatus;
    }

    public int bingoNo { get; private set; }
    public int[] bingoGridNos { get; private set; }
    public bool isLastLine { get; private set; }
    public APP_DEFINE.EVENT.BINGO_GRID_STATUS listStatus { get; private set; }

    public void UpdateListStatus( APP_DEFINE.EVENT.BINGO_GRID_STATUS status )
    {
        listStatus = status;
    }
}
