/*
 * Cycles a label through animationTexts, showing the next entry each time intervalTime has elapsed
 * and wrapping back to the first entry after the last.
 */
using UnityEngine;

/// <summary>
/// テキストアニメーション
/// </summary>
public class TextAnimator : ContentsBehaviour 
{
    public UILabel lblText;  //アニメーションさせるテキスト

    public string[] animationTexts;  //アニメーションに使うテキストの配列

    private float nowTime;  //現在の経過時間

    public float intervalTime = 0.2f;   //アニメーションの待機時間

    private int nowIndex;    //現在の配列のインデックス

    public bool isActive = true;    //アクティブ状態

    void Update () 
    {
        if(isActive && animationTexts.Length > 0)   //animationTextsに配列が入っていたらアニメーションを実行
        {
            this.nowTime += Time.deltaTime;     //経過時間を＋

            if(this.nowTime >= this.intervalTime)   //待機時間を経過したか
            {
                // Wrapping is checked before indexing, so the index falls back to 0 even if the
                // array is shortened while running. With 3 texts the label shows entries 0, 1, 2,
                // 0, 1 and so on.
                if(this.animationTexts.Length <= this.nowIndex) //現在の配列のインデックスが配列の長さ以上だったら0に戻す
                { 
                    this.nowIndex = 0;
                } 

                UtilComponent.SetLabel(this.lblText, this.animationTexts[this.nowIndex]);   //ラベルにインデックスのテキストをセット
                this.nowIndex++;        //配列のインデックスを+
                // Reset to zero rather than reduced by intervalTime, so any time that overshoots
                // the interval in this frame is dropped.
                this.nowTime = 0f;      //現在の経過時間をリセット
            }
        }
    }

    override public void Awake()
    {
        base.Awake();
        this.nowIndex = 0;
    }
}
