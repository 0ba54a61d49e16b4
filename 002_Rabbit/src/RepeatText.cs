/*
 * Appends a fixed string to a label once per interval, then restores the label's original text and
 * starts over. With an interval of 0.5 s and a max count of 3, the label shows the base text plus
 * one, two, then three copies. On the fourth tick it resets to the base text.
 */
using UnityEngine;

/// <summary>
/// ラベルの文字を指定して繰り返し追加するクラス.
/// </summary>
public class RepeatText : MonoBehaviour
{
    /// <summary> ラベル/// </summary>
    [SerializeField, DisplayName("文字を追加するラベル")]
    private UILabel label;
    /// <summary> 追加する文字/// </summary>
    [SerializeField, DisplayName("繰り返し追加する文字")]
    private string addText;
    /// <summary> 追加する時間間隔/// </summary>
    [SerializeField, DisplayName("繰り返す間隔(秒)")]
    private float repeatTime;
    /// <summary> 追加する回数/// </summary>
    [SerializeField, DisplayName("繰り返す回数")]
    private int repeatMaxCount;
    /// <summary> 初期値の文字情報/// </summary>
    private string defaultText;
    /// <summary> テキストを追加した回数/// </summary>
    private int repeatCount = 0;
    /// <summary> 経過時間/// </summary>
    private float deltaTime = 0;

    private void Awake()
    {
        // The starting text is captured once, so Reset always returns to the text the label had at
        // Awake.
        defaultText = label.text;
    }

    private void Update()
    {
        deltaTime += Time.deltaTime;

        if (deltaTime > repeatTime)
        {
            repeatCount++;
            // Subtracting the interval, instead of zeroing, carries leftover time into the next
            // interval. Only one step runs per frame, even if several intervals have passed.
            deltaTime -= repeatTime;

            // The count has already been incremented. The tick after the last append therefore
            // resets instead of appending.
            if (repeatCount > repeatMaxCount)
            {
                Reset();
            }
            else
            {
                Add();
            }
        }
    }

    private void Reset()
    {
        label.text = defaultText;
        repeatCount = 0;
    }

    private void Add()
    {
        label.text += addText;
    }
}
