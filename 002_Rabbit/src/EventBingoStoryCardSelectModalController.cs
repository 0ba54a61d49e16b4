/// <summary>
/// Reuses the bingo card select modal behaviour unchanged, with no members of its own.
/// </summary>
public class EventBingoStoryCardSelectModalController : EventBingoCardSelectModalController {

}
