/*
 * Wraps a Vectrosity VectorLine that draws a continuous line through a fixed number of points,
 * with a colour and width per segment. InitVectorLine builds the line once and reapplies the style
 * fields on every call. UpdateLine copies the caller's points, skipping leading copies of the
 * first point, sets the segment widths and draws. SetColor blends two colours across the segments,
 * and EndLine destroys the line.
 */
using UnityEngine;
using Vectrosity;

public class OtoVectorLine : MonoBehaviour
{
    const float maxZ = 2.0f;
    const float invMaxZ = 0.5f; //視点から遠くなるscreenWidth 基準倍率
    const float baseScale = -1.5f;

    //【メンバ】
    VectorLine myLine;

    Vector3[] lineVectors;
    public float[] lineWidthList;
    Color[] lineColors;

    public Joins myJoins;
    public float lineWidth;
    public Material lineMaterial;
    public int lineMaxCount = 3;
   

    private int usingLineCount;

    //【メソッド】ラインの初期設定
    public void InitVectorLine(Color color, int lineCounts)
    {
        //使いたいラインカウント
        usingLineCount = lineCounts;

        if (myLine == null)
        {
            lineVectors = new Vector3[lineMaxCount];
            // A continuous line of N points has N - 1 segments, so widths and colours hold one
            // entry fewer than the points.
            lineWidthList = new float[lineMaxCount-1];

            //自分の色で線を作る
            lineColors = new Color[lineMaxCount-1];

            for (var i = 0; i < lineColors.Length; i++)
            {
                lineColors[i] = color;
            }

            myLine = new VectorLine("LongNoteLine", lineVectors, lineColors, lineMaterial, lineWidth, LineType.Continuous, myJoins);


            // The camera returned by SetCamera is given depth 2, which sets its drawing order
            // among cameras.
            VectorLine.SetCamera().depth = 2f;
        }
        myLine.joins = myJoins;
        myLine.lineWidth = lineWidth;
        myLine.material = lineMaterial;
        myLine.smoothWidth = false;
        myLine.smoothColor = true;
    }

    public void SetColor(Color startColor, Color endColor)
    {

        // With three points (two segments) and usingLineCount 2, segment 0 becomes startColor and
        // segment 1 the average of both colours.
        var frac = 1 / (float)(usingLineCount);

        for (var i = 0; i < lineColors.Length; i++)
        {
            var col = i;
            if (col >= usingLineCount)
            {
                col = usingLineCount;
            }

            var endCol = (lineColors.Length - col);


            lineColors[i] = (startColor * endCol + endColor * col) * frac;
        }

        myLine.SetColors (lineColors);
    }

    public void UpdateLine(Vector3[] setPositions, float[] wides)
    {
        if (setPositions == null || setPositions.Length == 0)
        {
            return;
        }

        var st_pos = setPositions[0];
        var wid = wides[0] * lineWidth;
        lineVectors[0] = st_pos;
        lineWidthList[0] = wid;

        var lineIndex = 0;
        // Finds the first point that differs from point 0; if every point is equal, lineIndex
        // stays 0 and point 0 is reused.
        for (var p = 0; p < setPositions.Length; p++)
        {
            if (st_pos != setPositions[p])
            {
                lineIndex = p;
                break;
            }
        }

        for (var i = 1; i < lineVectors.Length; i++)
        {
            if (lineIndex < setPositions.Length)
            {
                st_pos = setPositions[lineIndex];
                lineVectors[i] = setPositions[lineIndex];
            }
            else
            {
                lineVectors[i] = st_pos;
            }

            // The last supplied point's width is halved. Once wides runs out, a segment takes the
            // most recent wid value as it stands, and the final segment keeps its previous width.
            if (lineIndex < wides.Length)
            {
                wid = wides[lineIndex];
                //末端は位置確定用のためすこし小さくなってくれ
                if (lineIndex >= (setPositions.Length - 1))
                {
                    wid *= 0.5f;
                }
                //2枚目以降は更新 （１枚目は仕様上動かさない）
                lineWidthList[i-1] = wid  * lineWidth;
            }
            //新しい値がない場合は前の値を参照
            else if(i < lineWidthList.Length){
                lineWidthList[i - 1] = wid;
            }
            lineIndex++;
        }

        myLine.SetWidths(lineWidthList);
        myLine.Draw();
    }

    //深さから太さを計算して求める
    private float GetDepthWidthRate(float positionZ)
    {
        //視点との距離が伸びるほど小さくなるように直接値をいじる
        //ずっと1倍なところから、0.25倍のイメージをlinearに下げていく
        var widthScale =  -0.75f * positionZ - baseScale;

        // Linear in depth: z 0 gives 1.5, z 1 gives 0.75 and z 2 gives 0.
        return widthScale;
    }

    //視点を外してVectrosity連動を応諾kする
    public void EndLine()
    {
        // Destroy takes the field by ref, so a later InitVectorLine finds myLine null and builds a
        // new line.
        VectorLine.Destroy(ref myLine);
    }
}
