/*
 * Keeps three running totals for one board id, named shout, beat and melody, which start at zero
 * or at given values and change only through AddValue, which adds an amount to the total matching
 * a card attribute.
 */
using static APP_DEFINE;

public class BoardUpStatusData
{
    //ジャンル別獲得味方効果データ
    public BoardUpStatusData(int boardId)
    {
        this.boardId = boardId;

        this.shout = 0;
        this.beat = 0;
        this.melody = 0;
    }

    //ジャンル別獲得味方効果データ
    public BoardUpStatusData(int boardId, int shout, int beat, int melody)
    {
        this.boardId = boardId;

        this.shout = shout;
        this.beat = beat;
        this.melody = melody;
    }

    public int boardId {get; private set;}

    public int shout { get; private set; }

    public int beat { get; private set; }
    
    public int melody { get; private set; }

    public void AddValue(CARD.ATTRIBUTE attribute, int addValue)
    {
        // RED goes to shout, GREEN to beat and BULE to melody, e.g. RED with 5 on a shout of 10
        // gives 15; any other attribute changes nothing.
        switch (attribute)
        {
            case CARD.ATTRIBUTE.RED:
                this.shout += addValue;
                break;
            case CARD.ATTRIBUTE.GREEN:
                this.beat += addValue;
                break;
            case CARD.ATTRIBUTE.BULE:
                this.melody += addValue;
                break;
        }
    }
}
