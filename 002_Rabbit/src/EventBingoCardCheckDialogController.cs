/*
 * Holds the player's bingo card status on top of the shared commit dialog behaviour.
 */
using UnityEngine;

public class EventBingoCardCheckDialogController : EventBingoCardCommitDialogBase
{
    /// <summary>
    /// ユーザー所持のビンゴカードステータスデータ
    /// </summary>
    public UserBingoCardStatusData uBingoCard;
}
