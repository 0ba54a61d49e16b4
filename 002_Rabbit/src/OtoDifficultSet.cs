/*
 * Holds a chosen difficulty from 1 to 8, set by eight button handlers, and lights the matching
 * label white while greying all others. Awake applies defaultNum as a zero-based choice.
 */
using UnityEngine;

// 試奏シーンにアタッチしておく
public class OtoDifficultSet : MonoBehaviour
{
    public int difficult;

    public UILabel[] levelLabels;

    //テスト用設定
    public int defaultNum;

    private void Awake()
    {
        // defaultNum is zero-based, so 0 selects level 1 and its first label.
        this.SetLevel(this.defaultNum + 1);
    }

    private void SetLevel(int level)
    {
        this.difficult = level;
        this.SetLabels(level - 1);
    }

    private void SetLabels(int labelIndex)
    {
        foreach (UILabel uil in levelLabels)
        {
            uil.color = Color.gray;
        }

        // Level n lights index n - 1, so levelLabels needs at least as many entries as the highest
        // level that can be pressed, or this throws.
        levelLabels[labelIndex].color = Color.white;
    }

    // ボタンラベルの押下
    public void OnPushLabel1()
    {
       this.SetLevel(1);
    }

    public void OnPushLabel2()
    {
        this.SetLevel(2);
    }

    public void OnPushLabel3()
    {
       this.SetLevel(3);
    }

    public void OnPushLabel4()
    {
        this.SetLevel(4);
    }

    public void OnPushLabel5()
    {
        this.SetLevel(5);
    }

    public void OnPushLabel6()
    {
        this.SetLevel(6);
    }

    public void OnPushLabel7()
    {
        this.SetLevel(7);
    }

    public void OnPushLabel8()
    {
       this.SetLevel(8);
    }
}
