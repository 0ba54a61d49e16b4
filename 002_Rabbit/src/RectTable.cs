/*
 * Hands out consecutive button rectangles in a row-major grid sized from the screen width,
 * btnInRow rectangles per row, with half a margin at each edge. Reset starts the sequence again
 * from the top-left cell.
 */
using UnityEngine;

public class RectTable
{
    private readonly int btnInRow = 2;
    private readonly float btnBaseHeight = 50f;
    private readonly Vector2 btnMargin;
    private float btnWidth
    {
        // Screen.width and btnInRow are both ints, so the division truncates; an 801-pixel screen
        // with 2 per row and a 10 margin gives 400 - 10 = 390.
        get { return Screen.width / btnInRow - btnMargin.x; }
    }

    private float btnHeight
    {
        get { return btnBaseHeight - btnMargin.y; }
    }


    private int currentIdx = 0;

    public RectTable()
    {
        btnMargin = 10f * Vector2.one;
        btnInRow = 2;
        btnBaseHeight = 50;
    }

    public RectTable(Vector2 btnMargin, int btnInRow = 2, float btnBaseHeight = 40f)
    {
        this.btnMargin = btnMargin;
        this.btnInRow = btnInRow;
        this.btnBaseHeight = btnBaseHeight;
        Reset();
    }

    public void Reset()
    {
        currentIdx = 0;
    }

    public Rect NextRect()
    {
        // With width 390, height 40 and a 10 margin, index 3 lands in column 1 and row 1, giving x
        // = 400 + 5 = 405 and y = 50 + 5 = 55.
        float x = ((float)currentIdx % (float)btnInRow) * (btnWidth + btnMargin.x) + btnMargin.x / 2f;
        float y = Mathf.FloorToInt((float)currentIdx / (float)btnInRow) * (btnHeight + btnMargin.y) +
                  btnMargin.y / 2f;
        var ret = new Rect(x, y, btnWidth, btnHeight);
        currentIdx++;
        return ret;
    }
}
