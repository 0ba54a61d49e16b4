/// <summary>
/// Reuses the bingo card select dialog unchanged under a separate type.
/// </summary>
public class EventBingoStoryCardSelectDialogController : EventBingoCardSelectDialogController
{
}
