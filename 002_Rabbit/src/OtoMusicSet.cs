/*
 * Lights the label of the chosen music button out of eight and, on every choice, destroys the
 * current TestPlayData object. Awake selects the first button.
 */
using UnityEngine;

// 試奏シーンにアタッチしておく
public class OtoMusicSet : OtoBehavior
{
    public TestPlayData playData;

    public UILabel[] levelLabels;

    protected override void Awake()
    {
        base.Awake();
        this.OnPushLabel1();
    }

    private void SetLevel(int level)
    {
        this.SetLabels(level - 1);
        //楽曲毎の配置データを破棄
        if (playData != null) GameObject.Destroy(playData.gameObject);
    }

    private void SetLabels(int labelIndex)
    {
        foreach (UILabel uil in levelLabels)
        {
            uil.color = Color.gray;
        }
        Debug.Log("item:" + labelIndex);
        // An index past the end of the array leaves every label grey rather than throwing.
        if(levelLabels.Length > labelIndex)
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
