using UnityEngine;
using System.Collections.Generic;

/// <summary>
///セッティング音楽画面のチェックパラメータ
/// </summary>
public class MusicInterfaceCheckParam 
{
    // 不正チェック用の値管理
    private static Dictionary<int, string> checkParam = new Dictionary<int, string>();
    // 不正チェック用の値
    private static string checkKey = "Check.Rabbit";

    /// <summary>
    /// 設定画面のパラメータ保持
    /// </summary>
    /// <param name="deckId">Deck identifier.</param>
    /// <param name="red">Red.</param>
    /// <param name="blue">Blue.</param>
    /// <param name="green">Green.</param>
    public static void SetCheckValue( int deckId, int red, int blue, int green )
    {
        // Stores a digest of the three values, not the values themselves; a later set for the same
        // deckId overwrites the old one.
        string 	checkValue = GetCheckValue( red, blue, green );

        if( checkParam.ContainsKey( deckId ) == true )
        {
            checkParam[ deckId ] = checkValue;
        }
        else
        {
            checkParam.Add( deckId, checkValue );
        }
    }

    /// <summary>
    /// Checks the value.
    /// </summary>
    /// <returns><c>true</c>, if value was checked, <c>false</c> otherwise.</returns>
    /// <param name="deckId">Deck identifier.</param>
    /// <param name="red">Red.</param>
    /// <param name="blue">Blue.</param>
    /// <param name="green">Green.</param>
    public static bool CheckValue( int deckId, int red, int blue, int green )
    {
        string checkValue = string.Empty;

        // A deckId that was never set always fails the check.
        if( checkParam.ContainsKey( deckId ) == false )
        {
            return false;
        }

        checkValue = GetCheckValue( red, blue, green );
        if( checkParam[ deckId ] != checkValue )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the check value.
    /// </summary>
    /// <returns>The check value.</returns>
    /// <param name="red">Red.</param>
    /// <param name="blue">Blue.</param>
    /// <param name="green">Green.</param>
    private static string GetCheckValue( int red, int blue, int green )
    {
        // Argument order is red, key, blue, green, so swapping blue and green gives a different
        // digest; for example 1, 2, 3 hashes "1:Check.Rabbit:2:3".
        return UtilFile.GetMD5Value( UtilFile.GetByteFromText( red+":"+ checkKey +":"+blue+":"+green ) );
    }


}
